using UnityEngine;

[System.Serializable]
public class EachCommand
{
    public string name;
    public string description;
    public TheCommand callback;

    public EachCommand(string _name, string _description, TheCommand _callback)
    {
        // Name is stored trimmed and lower-cased: " Help " becomes "help". A null name throws.
        name = _name.Trim().ToLower();
        description = _description;
        callback = _callback;
    }
}
