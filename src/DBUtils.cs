/*
 * Holds string constants: names for kinds of stored data and a version prefix string; neither
 * class has any behavior.
 */
using UnityEngine;

internal class DBType
{
    public const string MESSAGE = "message";
    public const string SETARMOR = "setarmor";
    public const string LOCALE = "locale";
    public const string ITEM_MANIFEST = "item_manifest";
    public const string MANIFEST = "manifest";
    public const string ARENA_REPORT = "arena_report";
    public const string TROOPSAVING = "troop_saving";
    public const string GDS_DUMP = "gds_dump";
}

internal class DBConstants
{
    public const string DbVersion = "v011_";
}
