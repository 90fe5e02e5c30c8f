using UnityEngine;
using UnityEngine.UI;

public class poolItem
{
    public poolItem()
    {
    }

    public GameObject item { get; set; }

    public bool IsActive { get; set; }
}
