/*
 * Geometry kinds that layers, feature classes, label classes and placement rules are tied to,
 * numbered 0 to 4 in declaration order.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.Guid("3EEC89EE-6C8B-4fbf-8CA5-4360BFE5596A")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum FeatureType
    {
        Point,
        Line,
        Area,
        Text,
        Mixed
    }
}
