/// <summary>
/// Names eighteen distinct byte values, 0 through 17 in declaration order, for kinds of
/// instantiation data such as parent ID, tags, timing, wave info and predefined drops. The class
/// holds only these constants and has no fields or methods, so adding a kind means picking an
/// unused byte.
/// </summary>
public class InstantiationDataParser {
    public const byte PIDI_COMPOSITE_WEAPON_STRUCTURE = 0;
    public const byte PIDI_OBJECT_PARENT_ID = 1;
    public const byte PIDI_EXTRA_PHOTON_IDS = 2;
    public const byte PIDI_TAGS = 3;
    public const byte PIDI_PROJECTILE_DATA = 4;
    public const byte PIDI_TARGET_VIEWS = 5;
    public const byte PIDI_INSTANTIATION_TIME = 6;
    public const byte PIDI_DESTROY_TIME = 7;
    public const byte PIDI_WAVE_INFO = 8;
    public const byte PIDI_MODULE_CFG = 9;
    public const byte PIDI_CONTENT_ID = 10;
    public const byte PIDI_SPAWNER_FROM_IDENTIFIER = 11;
    public const byte PIDI_SPAWNER_FROM_PROFILE = 12;
    public const byte PIDI_COMPOSITE_OBJECT_POSITION = 13;
    public const byte PIDI_OBJECT_LEVEL = 14;
    public const byte PIDI_PREDEFINED_DROP = 15;
    public const byte PIDI_PREDEFINED_DROP_QUANTITY = 16;
    public const byte PIDI_SECTOR_ID = 17;
}
