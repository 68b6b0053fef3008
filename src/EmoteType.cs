/// <summary>
/// Which part of the character an emote drives: the whole character, the body alone or the face
/// alone.
/// </summary>
public enum EmoteType
{
    Full,
    Body,
    FaceOnly
}
