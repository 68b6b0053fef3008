/*
 * A static palette of UI colors. Each value is written as a Color32 byte quadruple and stored as a
 * floating-point Color, where each channel is the byte divided by 255. Two extension methods turn
 * a color into an RGBA hex string and into a rich-text color tag. The fields are static and not
 * readonly, so assigning one changes it for every user.
 */
using UnityEngine;

public static class UIColors
{
    /// <summary>
    /// Fully transparent black.
    /// </summary>
    public static Color CLEAR = new Color32(0, 0, 0, 0);
    public static Color BRIGHT_GREY = new Color32(112, 122, 122, 255);
    public static Color LIGHT_GREY = new Color32(96, 103, 103, 255);
    public static Color DARK_GREY = new Color32(110, 110, 110, 127);
    public static Color LIGHT_GREEN = new Color32(146, 188, 156, 255);
    public static Color LIGHT_ORANGE = new Color32(232, 181, 125, 255);
    public static Color ORANGE = new Color32(165, 110, 36, 255);
    public static Color YELLOW = new Color32(240, 202, 96, 255);
    public static Color LIGHT_BLUE = new Color32(133, 185, 189, 255);
    /// <summary>
    /// Alpha 15 of 255 makes this blue almost transparent.
    /// </summary>
    public static Color LIGHT_BLUE_A = new Color32(133, 185, 189, 15);
    public static Color GREY_BLUE = new Color32(156, 188, 173, 255);
    public static Color BLUE = new Color32(71, 117, 119, 255);
    public static Color SPECIAL = new Color32(246, 161, 150, 255);
    public static Color PANIC_RED = new Color32(180, 104, 84, 255);
    public static Color WHITE = new Color32(188, 202, 188, 255);
    public static Color BLACK = new Color32(32, 26, 33, 255);
    public static Color RED = new Color32(198, 83, 71, 255);
    public static Color GREEN = new Color32(124, 140, 99, 255);

    public static Color RARITY_COMMON = new Color32(105, 121, 131, 255);
    public static Color RARITY_RARE = new Color32(99, 184, 240, 255);
    public static Color RARITY_EPIC = new Color32(217, 169, 255, 255);
    public static Color RARITY_LEGENDARY = new Color32(255, 213, 153, 255);
    public static Color RARITY_SPECIAL = new Color32(231, 132, 199, 255);

    public static Color ORANGE_HIGHLIGHT = new Color32(226, 117, 62, 255);
    public static Color ORANGE_PRESSED = new Color32(218, 74, 59, 255);

    public static Color ITEM_BACKGROUND = new Color32(90, 115, 124, 255);

    public static Color DECO_BROWN = new Color32(88, 77, 85, 255);

    /// <summary>
    /// Copies LIGHT_BLUE_A when the class initializes. Color is a struct, so a later change to
    /// LIGHT_BLUE_A does not reach OXYGEN.
    /// </summary>
    public static Color OXYGEN = LIGHT_BLUE_A;

    /// <summary>
    /// Same bytes as BRIGHT_GREY.
    /// </summary>
    public static Color FRIENDLY_BORDER = new Color32(112, 122, 122, 255);
    public static Color FRIENDLY_FILL = new Color32(208, 123, 106, 127);

    public static Color NEUTRAL_BORDER = new Color32(156, 168, 159, 255);
    public static Color NEUTRAL_FILL = new Color32(215, 136, 130, 127);

    public static Color QUEST_BORDER = new Color32(133, 185, 189, 255);
    /// <summary>
    /// Same bytes as LIGHT_BLUE_A.
    /// </summary>
    public static Color QUEST_FILL = new Color32(133, 185, 189, 15);

    public static Color URGENCY_BORDER = new Color32(232, 181, 125, 255);
    public static Color URGENCY_FILL = new Color32(226, 117, 62, 63);

    /// <summary>
    /// Alpha is 250, not the 255 used by most borders.
    /// </summary>
    public static Color HIGHLIGHTED_BORDER = new Color32(206, 0, 0, 250);
    public static Color DEFECT_HIGHLIGHTED_FILL = new Color32(222, 34, 34, 255);

    public static Color DEFECT_BORDER = new Color32(205, 68, 72, 255);
    public static Color DEFECT_FILL = new Color32(180, 34, 34, 255);

    public static Color ENEMY_BORDER = new Color32(211, 182, 87, 255);
    public static Color ENEMY_FILL = new Color32(231, 202, 107, 255);

    public static Color METEM_BORDER = new Color32(172, 198, 193, 255);
    public static Color METEM_BACKGROUND = new Color32(87, 114, 123, 255);
    public static Color METEM_FILL = new Color32(92, 62, 59, 200);
    public static Color METEM_ICON = new Color32(222, 130, 100, 255);

    /// <summary>
    /// Same bytes as RARE_BORDER and RARE_FILL.
    /// </summary>
    public static Color DETECTION = new Color32(86, 169, 218, 255);

    public static Color COMMON_BORDER = new Color32(159, 159, 159, 255);
    public static Color COMMON_FILL = new Color32(159, 159, 159, 127);

    public static Color RARE_BORDER = new Color32(86, 169, 218, 255);
    /// <summary>
    /// For rare, epic, legendary and special, the border and fill are the same opaque color. Only
    /// COMMON_FILL is half transparent, at alpha 127.
    /// </summary>
    public static Color RARE_FILL = new Color32(86, 169, 218, 255);

    public static Color EPIC_BORDER = new Color32(194, 156, 237, 255);
    public static Color EPIC_FILL = new Color32(194, 156, 237, 255);

    public static Color LEGENDARY_BORDER = new Color32(242, 210, 130, 255);
    public static Color LEGENDARY_FILL = new Color32(242, 210, 130, 255);

    public static Color SPECIAL_BORDER = new Color32(215, 124, 186, 255);
    public static Color SPECIAL_FILL = new Color32(215, 124, 186, 255);

    public static string Hex(this Color color)
    {
        // Gives eight hex digits without a leading '#'. Example: BLACK, bytes (32, 26, 33, 255),
        // gives "201A21FF".
        return ColorUtility.ToHtmlStringRGBA(color);
    }

    public static string ColorTag(this Color color)
    {
        // Example: BLACK gives "<color=#201A21FF>", ready to prefix rich text.
        return $"<color=#{color.Hex()}>";
    }

}
