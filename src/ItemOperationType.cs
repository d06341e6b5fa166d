/*
 * Enums for item filtering, operations and sorting.
 */
using UnityEngine;

public enum ItemFilterType
{
    Inventory,
    Store,
    AllianceShop,
    MysteryShop,
    ArenaShop,
}

public enum ItemOperationType
{
    Buy,
    Use,
    Advance,
}

public enum ItemSort
{
    /// <summary>
    /// Sort values start at one, so zero matches no member.
    /// </summary>
    general = 1,
    resource = 2,
    speedup = 3,
    war = 4,
    chest = 5,
};
