/*
 * Sets Unity layers on object hierarchies and builds layer masks from layer indices. PutObj sets
 * the root's layer unconditionally, then walks the children recursively, changing only those with
 * a renderer while still descending through those without one.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LayerManager
{
    public LayerManager()
    {
    }

    public class Layer
    {
        public const int Pilot = global::Layer.SmallMap;  // the small map's icons
    }

    public static void PutObj(GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        
        // A Transform enumerates its direct children, which is how the hierarchy is walked.
        IEnumerator childEnumerator = (gameObject.transform as IEnumerable).GetEnumerator();
        while (childEnumerator.MoveNext())
        {
            Transform child = childEnumerator.Current as Transform;
            RecursivePutObj(child.gameObject, layer);
        }
    }

    private static void RecursivePutObj(GameObject gameObject, int layer)
    {
        // A child without a renderer keeps its layer, but its own children are still visited.
        if (gameObject.renderer)
        {
            gameObject.layer = layer;
        }

        IEnumerator childEnumerator = (gameObject.transform as IEnumerable).GetEnumerator();
        while (childEnumerator.MoveNext())
        {
            Transform child = childEnumerator.Current as Transform;
            RecursivePutObj(child.gameObject, layer);
        }
    }

    // Create LayerMask for WideArea Physic API， see also Unity help
    public static LayerMask CreateInclusiveMask(params int[] layers)
    {
        int layerMask = 0;
        for (int i = 0; i < layers.Length; i++)
        {
            // Masking with 0x1F keeps the shift within 0 to 31; layers 8 and 12 give 256 | 4096 =
            // 4352.
            layerMask |= 1 << (layers[i] & 0x1F);  // 1 << 31 range
        }
        return layerMask;
    }

    public static LayerMask CreateExclusiveMask(params int[] layers)
    {
        int layerMask = 0;
        for (int i = 0; i < layers.Length; i++)
        {
            layerMask |= 1 << (layers[i] & 0x1F);  // 1 << 31 range
        }
        // Same bits inverted, so every layer except the listed ones is selected.
        return ~layerMask;
    }
}
