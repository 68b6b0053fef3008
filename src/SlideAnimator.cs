/*
 * Animates a UI slider, either looping its value or moving it toward one end picked by the music
 * playlist index.
 */
using SYSALIN.Game;
using SYSALIN.Object;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SlideAnimator : MonoBehaviour
{
    public float speed = 10f;
    public bool ResetOnFull;
    public Slider slider;
    public void Start()
    {
        if (ResetOnFull && slider.maxValue > 0)
            slider.value = 0;
    }
    public void Update()
    {
        if(!slider)
            return;

        if (ResetOnFull && slider.maxValue > 0)
        {
            // Adds speed/maxValue per second and wraps at 1, e.g. speed 10 and maxValue 20 add 0.5
            // per second and wrap every 2 seconds.
            slider.value = (slider.value + (speed/slider.maxValue) * Time.deltaTime) % 1f;
        }
        else
        {
            // Heads for maxValue while the playlist index is even and for minValue while it is
            // odd, at speed units per second.
            slider.value = Mathf.MoveTowards(slider.value, (BGM.Playlist.MusicIndex % 2 == 0 ? slider.maxValue : slider.minValue), speed * Time.deltaTime);
        }
    }
}
