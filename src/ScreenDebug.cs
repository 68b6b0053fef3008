/*
 * Shows keyed debug values on screen. UpdateDebugLine stores a value in the shared static
 * dictionary and makes sure one ScreenDebug exists, creating a persistent one if needed. That
 * instance's OnGUI then draws every entry on each GUI pass. Any second instance destroys its own
 * game object in Awake.
 */
using System.Collections.Generic;
using Code.Utilities.Attributes;
using UnityEngine;

public class ScreenDebug : MonoBehaviour
{
    public static readonly Dictionary<string, object> debugLines = new Dictionary<string, object>();

    public static ScreenDebug instance;

    public static GUIStyle guiStyle;

    public const string GO_NAME = "SCREEN_DEBUG_UTIL";

    public const int HEIGHT_SEPERATOR = 25;

    public const int WIDTH = 200;

    public const int TEXT_SIZE = 15;

    public const int MARGIN_OFFSET = 5;

    public readonly Color TEXT_COL = new Color(0.2f, 0.2f, 0.2f, 0.2f);

    public void Awake()
    {
        guiStyle = new GUIStyle();
        guiStyle.richText = true;
        guiStyle.normal.textColor = Color.white;
        guiStyle.fontStyle = FontStyle.Bold;
        guiStyle.fontSize = TEXT_SIZE;

        // instance.Equals(null) also catches a destroyed Unity object that the static field still
        // references.
        if (instance == null || instance.Equals(null))
            instance = this;
        else Destroy(gameObject);
    }

    /// <summary>
    /// Draws each line as "key: value" down the top left of the screen, on a shaded backing.
    /// </summary>
    public void OnGUI()
    {
        int row = 0;
        // The previous background colour is saved and restored at the end, so other GUI code keeps
        // its own tint.
        Color background = GUI.backgroundColor;
        GUI.backgroundColor = TEXT_COL;
        foreach (KeyValuePair<string, object> line in debugLines)
        {
            // Rows start 5 pixels from the edge and sit 25 pixels apart, so the third entry is at
            // y = 5 + 2 × 25 = 55.
            Rect rect = new Rect(MARGIN_OFFSET, MARGIN_OFFSET + row * HEIGHT_SEPERATOR, WIDTH, HEIGHT_SEPERATOR);
            GUI.Box(rect, GUIContent.none);
            GUI.Label(rect, line.Key + ": " + line.Value, guiStyle);
            row++;
        }
        GUI.backgroundColor = background;
    }

    public static void UpdateDebugLine(string key, object val)
    {
        EnsureObjectPresentInScene();
        // Writing an existing key replaces its value, so each key keeps a single row.
        debugLines[key] = val;
    }

    public static void EnsureObjectPresentInScene()
    {
        if (!instance || instance.Equals(null))
        {
            instance = new GameObject(GO_NAME).AddComponent<ScreenDebug>();
            DontDestroyOnLoad(instance);
        }
    }
}
