using UnityEngine;

/// <summary>
/// The colours of the player's chosen colour scheme that menus tint their text with.
/// </summary>
public class ColorManager : MonoBehaviour
{
    private static ColorManager _instance;

    public static ColorManager Instance => _instance != null ? _instance : (_instance = MonoSingleton<ColorManager>.Instance);

    [SerializeField] public SchemeColor Primary = new SchemeColor { FullCol = Color.white };
    [SerializeField] public SchemeColor Secondary = new SchemeColor { FullCol = Color.gray };

    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// One colour of the scheme.
    /// </summary>
    [System.Serializable]
    public class SchemeColor
    {
        public Color FullCol;
    }
}
