/*
 * Scene controls. A dropdown chooses which one of the planet objects is shown, and a toggle makes
 * a light orbit the world origin.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsUI : MonoBehaviour
{
    [Header("Objects")]
    public GameObject[] Planets;
    public GameObject Light;

    [Header("UI")]
    public TMP_Dropdown PlanetDropdown;
    public Toggle RotateLightToggle;

    [Header("Settings")]
    public float LightRotationSpeed;

    /// <summary>
    /// Only the planet whose index equals the dropdown value stays active. If the value is outside
    /// the array, every planet is hidden.
    /// </summary>
    public void OnPlanetChange()
    {
        for (int i = 0; i < Planets.Length; i++)
        {
            if (PlanetDropdown.value == i)
            {
                Planets[i].SetActive(true);
            }
            else
            {
                Planets[i].SetActive(false);
            }
        }
    }


    public void Update()
    {
        if(RotateLightToggle.isOn)
        {
            // Orbits the light about the Z axis through the origin at LightRotationSpeed degrees
            // per second, then turns it to face this object.
            Light.transform.RotateAround(Vector3.zero, Vector3.forward, LightRotationSpeed * Time.deltaTime);
            Light.transform.LookAt(transform.position);
        }

    }
}
