using System.Collections.Generic;

namespace translator
{
    /// <summary>
    /// A parsed page: its objects and the corners (X1, Y1) and (X2, Y2) of its area.
    /// </summary>
    public interface IParsedPage : IParsedObject
    {
        List<IParsedObject> Elements { get; }

        double X1 { get; }

        double Y1 { get; }

        double X2 { get; }

        double Y2 { get; }
    }
}
