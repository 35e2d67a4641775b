/*
 * Explicit values NONE at 0 through BILLBOARD at 7, each number fixed.
 */
using UnityEngine;

public enum MINE_THEME_ITEM
{
    NONE = 0,
    GOING = 1,
    FREE = 2,
    NEW = 3,
    EDITOR = 4,
    FINISHED = 5,
    VIP = 6,
    BILLBOARD = 7,
}
