/*
 * Describes a role or personality result for display, linked to one RolePoint. NO_DATA is the
 * first RolePoint, so an unset rolePoint field defaults to it; the other values form two groups of
 * role names.
 */
using UnityEngine;

[System.Serializable]
public struct Role_Personality
{
    public string Name;
    public Sprite Sprite;
    public RolePoint rolePoint;
    [TextArea(20, 5)]
    public string Text;
}

public enum RolePoint
{
    NO_DATA,

    Realistic,
    Investigative,
    Artistic,
    Social,
    Enterprising,
    Conventional,

    Implementer,
    Plant,
    Resource_Investigator,
    Coordinator,
    Monitor_Evaluator,
    Shaper,
    Completer_Finisher,
    Teamworker,
    Specialist
}
