/// <summary>
/// Plain record of a status entry keyed by UID, with display text and flags. Both constructors
/// clear activating; the three-argument one also clears damaged.
/// </summary>
public class StatusPoint
{
    public string UID;
    public string text;
    public bool enabled;
    public bool damaged;
    public bool activating;



    public StatusPoint(string u, string t, bool e)
    {
        UID = u;
        text = t;
        enabled = e;
        damaged = false;
        activating = false;
    }

    public StatusPoint(string u, string t, bool e, bool d)
    {
        UID = u;
        text = t;
        enabled = e;
        damaged = d;
        activating = false;
    }
}
