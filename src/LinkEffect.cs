/// <summary>A link effect (a beam from one actor to another) and the VFX that shows it.</summary>
public class LinkEffect
{
    public VFX VFX;
    public Actor From;
    public Actor To;

    public LinkEffect(VFX vfx, Actor from, Actor to)
    {
        VFX = vfx;
        From = from;
        To = to;
    }
}
