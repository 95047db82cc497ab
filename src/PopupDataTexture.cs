/// <summary>
/// A picture page of the notice popup.
/// </summary>
public class PopupDataTexture
{
}
