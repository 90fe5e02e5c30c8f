/*
 * Holds a GameObject reference and a separately settable boolean flag.
 */
using UnityEngine;

public class poolItem
{
    public GameObject item { get; set; }

    public bool IsActive { get; set; }
}
