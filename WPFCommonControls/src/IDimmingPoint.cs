using System;
using System.Collections.Generic;

namespace WPFCommonControls
{
    /// <summary>
    /// A point of a dimming curve, linked to its neighbours on the curve.
    /// </summary>
    public interface IDimmingPoint : IComparable<IDimmingPoint>
    {
        int X { get; set; }
        int Y { get; set; }
        IDimmingPoint Pre { get; set; }
        IDimmingPoint Next { get; set; }
    }

    /// <summary>
    /// The points DimmingChart shows; AddPoint and RemovePoint keep the neighbour links.
    /// </summary>
    public interface IDimmingPointColl : ICollection<IDimmingPoint>
    {
        void AddPoint(IDimmingPoint value);
        void RemovePoint(IDimmingPoint value);
    }

    /// <summary>
    /// Makes the points DimmingChart adds on Shift+click.
    /// </summary>
    public interface IDimmingPointFactory
    {
        IDimmingPoint CreateInstance();
    }
}
