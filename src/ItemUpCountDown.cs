using System;

/// <summary>
/// The time an item has left on a consignment shelf, shown on its row.
/// </summary>
public class ItemUpCountDown : CountDown
{
    // The row; its fifth label shows the time.
    public UIVisitor visitor;

    public ItemUpCountDown(int seconds)
        : base(seconds)
    {
    }

    public override bool Tick(float deltaTime)
    {
        bool done = base.Tick(deltaTime);
        if (visitor != null && visitor.labels != null && visitor.labels.Length > 4 && visitor.labels[4] != null)
        {
            visitor.labels[4].text = GUIHelper.FormatTimeSpanHM(GetRemaining());
        }
        return done;
    }
}
