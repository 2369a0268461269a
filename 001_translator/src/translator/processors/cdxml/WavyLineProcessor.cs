using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders.configurations;
using translator.cdxml;
using translator.utils;

namespace translator.processors.cdxml
{
	/// <summary> This is cdxml processor that build configurarion(structure that represents output form) of wavy line. </summary>
	/// <typeparam name="E">type of cdxml environment class.</typeparam>
	public class WavyLineProcessor<E> : CDXMLProcessor<E> where E:translator.Environment
	{
		public WavyLineProcessor(): base()
		{
		}
		
		/// <summary>Organize data from the element and environment to prepare the generation of the output form.</summary>

      protected override void Process()
      {
         translator.ParsedElement element = Element;
         // All three attributes must be present. Otherwise no shape is produced and
         // ResultingConfiguration is set to null.
         if (element.HasAttribute("Head3D")&&
            element.HasAttribute("Tail3D")&&
            element.HasAttribute("LineWidth"))
         {
            // parse the points of the bond
            Point beginPoint = ParseCoords(element.GetAttribute("Head3D"),element);
            Point endPoint = ParseCoords(element.GetAttribute("Tail3D"),element);
            
            // get the segments that will conform the wavy line
            List<SegmentConfiguration> wavySegments = ((CDXMLEnvironment)(object)Environment).GetWavySegments(beginPoint,endPoint,boldWidth);

            // build the path configuration from the segments found.
            SplineConfiguration wavyLine=new SplineConfiguration(wavySegments);
            
            // set the properties for output
            wavyLine.StrokeWidth=lineWidth;
            wavyLine.Color=color;
            // Round caps are set only for the wavy line, not for the wavy bond.
            wavyLine.LineCap=LineCap.Round;
            wavyLine.ZOrder=zOrder;
            
            // store the resulting configuration in the parent's property to retrieve in the output stage.
            ResultingConfiguration=wavyLine;
         }
         else
         {
            // store the resulting configuration in the parent's property to retrieve in the output stage.
            ResultingConfiguration=null;
         }
      }
   }
}
