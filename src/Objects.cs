/*
 * Plain property-only classes for a score entry, a user name and a name check result, with no
 * behavior.
 */
using UnityEngine;

public class PlayerWithScore
{
    public int Id { get; set; }

    public string UserName { get; set; }

    public long SecondsOnRide { get; set; }
}
public class UserName
{
    public string Name { get; set; }
}
public class UserNameCheckStatus
{
    public bool IsValid { get; set; }
    public string MsgText { get; set; }
}
