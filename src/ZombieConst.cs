/*
 * Shared constants for zombie placement, scaling, death timing and angle steps.
 */
using System;
using UnityEngine;

public static class ZombieConst
{
    public static readonly Vector3 WALL_DIR = new Vector3(1, 0, -1); // direction of wall

    public static Vector3 kPositionOffset = Vector3.up * 0.5f;

    public const float DEATH_DURATION = 0.85f;
    public const float SCALE_FACTOR = 0.44f;

    public const float Y_OFFSET = 0.5f;
    /// <summary>
    /// Equal to half the width of each orientation sector in ZombieActor.
    /// </summary>
    public const float ARC_STEP = (float)(Math.PI / 8);
    public const float POS_RANDOM_SCOPE = 0.2f; // randomize zombie position
}
