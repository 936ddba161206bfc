/*
 * Returns a Transform for an integer slot index, used as an anchor point.
 */
using UnityEngine;

public interface IAnchor {
    Transform GetAnchor(int slot);
}
