/*
 * Lets other code add or remove commands on the DevConsole on the same GameObject. It returns
 * DevConsole's own result, or false when no DevConsole component is found.
 */
using UnityEngine;

[RequireComponent(typeof(DevConsole))]
public class ExtendCommand : MonoBehaviour
{
    public bool AddCommand(string _name, string _description, TheCommand _callback)
    {
        DevConsole devConsole = GetComponent<DevConsole>();
        if (devConsole == null)
            return false;
        return devConsole.AddCommand(_name, _description, _callback);
    }

    public bool DelCommand(string _name)
    {
        DevConsole devConsole = GetComponent<DevConsole>();
        if (devConsole == null)
            return false;
        return devConsole.DelCommand(_name);
    }

    void Start()
    {
    }
}
