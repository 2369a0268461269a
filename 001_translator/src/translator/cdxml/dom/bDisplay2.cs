using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace translator.cdxml.dom
{
    [Serializable]
    [GeneratedCode ("xsd", "2.0.50727.42")]
    [XmlType (AnonymousType = true, Namespace = "http://tempuri.org/CDXML")]
    public enum bDisplay2
    {
        Solid,

        Dash,

        Hash,

        WedgedHashBegin,

        WedgedHashEnd,

        Bold,

        WedgeBegin,

        WedgeEnd,

        Wavy,

        HollowWedgeBegin,

        HollowWedgeEnd,

        WavyWedgeBegin,

        WavyWedgeEnd,

        Dot,

        DashDot,
    }
}
