/// <summary>
/// Face depths: size 0, face_grid 1, chat_0 2.
/// </summary>
public enum FaceDepth
{
    size = 0,
    face_grid = 1,
    chat_0 = 2,
}
