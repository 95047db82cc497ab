using System.Collections.Generic;

/// <summary>
/// The city's routine task activeness, and the treasure dig's awards: item id -> count in the
/// current mine's basket and on its floor, and summed over all mines.
/// </summary>
public partial class GameStateCity
{
    // the routine tasks' activeness today and its top
    public int CurrentTaskActivity;
    public int MaxTaskActivity;

    private Dictionary<int, int> itemlist = new Dictionary<int, int>();
    private Dictionary<int, int> OnFlooritemlist = new Dictionary<int, int>();
    private Dictionary<int, int> allitemlist = new Dictionary<int, int>();
    private Dictionary<int, int> allOnFlooritemlist = new Dictionary<int, int>();
}
