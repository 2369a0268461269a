using System;
using System.Collections.Generic;
using translator.graphics.shapes.builders.configurations;
using translator.cdxml;
using translator.utils;
using translator.domain.cdxml;

namespace translator.processors.cdxml
{
    /// <summary> This is cdxml processor that build configurarion(structure that represents output form) of wavy bond. </summary>
    /// <typeparam name="E">type of cdxml environment class.</typeparam>
    public class WavyBondProcessor<E> : BondProcessor<E> where E:translator.Environment
    {

        /// <summary>Precision for the comparisions of the parcial functions.</summary>
        private static double theComparisonRecision=0.00001;
		public WavyBondProcessor(): base()
		{
		}
		
		/// <summary>Organize data from the element and environment to prepare the generation of the output form.</summary>
		protected override void Process()
		{
			CDXMLEnvironment cdxmlenvironment=((CDXMLEnvironment)(object) Environment);
			IShapeBuilderConfiguration wavyConfiguration;
			List<ParsedElement> crossBonds;
			
			//initialize the join points of the bond
			InitializeBondJoinPoints();
			
			//calculate the segments necesaries to represent the path.
			List<SegmentConfiguration> wavyLines=cdxmlenvironment.GetWavySegments(pointBeginCenter,pointEndCenter,boldWidth);
			
			//create the configuration that represent the path.
			wavyConfiguration=new SplineConfiguration(wavyLines);
			
			//see if there are crossbonds associated with the wavy bond and proceed accordingly
			crossBonds=cdxmlenvironment.GetCrossBonds(Element.Id);
			
			// if we found some
			if (crossBonds!=null)
			{
				List<IShapeBuilderConfiguration> compositeConfigurations=new List<IShapeBuilderConfiguration>();
				compositeConfigurations.Add(wavyConfiguration);
				
				//process all crossbonds and apply the segment removal strategy to the wavy path if necesary
				foreach(ParsedElement crossBond in crossBonds)
				{
					compositeConfigurations=CrossWavyBondProcess(compositeConfigurations,crossBond);
				}
				
				//create a composite configuration
				wavyConfiguration=new CompositeShapeConfiguration("Wavy Bond",compositeConfigurations);
			}
			
			//Apply the ever-present parameters of any bond.
			wavyConfiguration.IsFill=false;
			wavyConfiguration.Color=Color;
			wavyConfiguration.StrokeWidth=this.LineWidth;
			wavyConfiguration.ZOrder=this.zOrder;
			
			//store the resulting configuration in the parent's property to retrieve in the output stage.
			ResultingConfiguration=wavyConfiguration;
		}
		
		/// <summary>Process the SegmentConfiguration list contained in the wavy configuration line analyzing any crossBond associated with it.</summary>
		/// <param name="configurations">List of SegmentConfigurations to process.</param>
		/// <param name="crossBond">CDXML crossBond to analyze.</param>
		/// <returns>List of IShapeBuilderConfiguration modified if a crossBond affect those.</returns>
		private List<IShapeBuilderConfiguration> CrossWavyBondProcess(List<IShapeBuilderConfiguration> configurations, ParsedElement crossBond)
		{
			CDXMLEnvironment cdxMLEnvironment=(CDXMLEnvironment)(object) Environment;
			List<IShapeBuilderConfiguration> modifiedConfigurations=null;
			// if the crossBond has the B attribute
			if (crossBond.HasAttribute("B"))
			{
				// retrive the join points of bolds
				Point beginLeftJoin=new Point(cdxMLEnvironment.GetOverlapJoinPointLeft2(crossBond.Id));
				Point beginRightJoin=new Point(cdxMLEnvironment.GetOverlapJoinPointRight2(crossBond.Id));
				Point endLeftJoin=new Point(cdxMLEnvironment.GetOverlapJoinPointLeft1(crossBond.Id));
				Point endRightJoin=new Point(cdxMLEnvironment.GetOverlapJoinPointRight1(crossBond.Id));
				
				// An order that is no number, such as dative, counts as a single bond.
				double order;
				Double.TryParse(crossBond.GetAttribute("Order"),out order);
				//if is a double a more bond apply the offset to the join left and right points
				if (order>1)
				{
					// For double and higher bonds the join points are shifted sideways so the gap
					// is measured from the offset line, widened by one line width so the wave
					// never touches it.
					double positionOffset=CalculateDoublePositionOffset(crossBond,Element);
					positionOffset+=lineWidth;

					// The shift runs along the direction from the right join to the left join, so
					// all four join points move by the same amount the same way.
					double angle=GeometricOperations.Angle(beginRightJoin,beginLeftJoin);
					beginLeftJoin=GeometricOperations.Offset(beginLeftJoin,angle,positionOffset);
					beginRightJoin=GeometricOperations.Offset(beginRightJoin,angle,positionOffset);					
					endLeftJoin=GeometricOperations.Offset(endLeftJoin,angle,positionOffset);
					endRightJoin=GeometricOperations.Offset(endRightJoin,angle,positionOffset);					
					
				}				

				// Each diagonal of the crossing bond outline is intersected with the wavy bond
				// axis, so the gap is measured along that axis from pointBeginCenter.
				Point beginIntersection=GeometricOperations.Intersection(pointBeginCenter,pointEndCenter,beginLeftJoin,endRightJoin);
				Point endIntersection=GeometricOperations.Intersection(pointBeginCenter,pointEndCenter,beginRightJoin,endLeftJoin);
				
				double beginDistance=GeometricOperations.Distance(pointBeginCenter,beginIntersection);
				double endDistance=GeometricOperations.Distance(pointBeginCenter,endIntersection);
				
				// The two distances can come out in either order depending on how the crossing
				// bond is oriented, and RemoveSegments expects the smaller one first.
				if (beginDistance<endDistance)
				{
					modifiedConfigurations=RemoveSegments(configurations, beginDistance,endDistance);
				}
				else
				{
					modifiedConfigurations=RemoveSegments(configurations,endDistance,beginDistance);
				}

				
			}
			

			// This stays null when the cross bond has no B attribute. The caller assigns the
			// result straight back, so the next cross bond would receive a null list.
			return modifiedConfigurations;
		}

		/// <summary>Removes the wavy segments that collide with the crossBond</summary>
		/// <param name="configurations">List of configurations belonging to the wavy shape process</param>
		/// <param name="beginDistance">Distance from the bond start to the beginning of the crossBond interval.</param>
		/// <param name="endDistance">Distance from the bond start to the end of the crossBond interval.</param>
		/// <returns>List of IShapeBuilderConfiguration configurations with the segments removed applicable to the only bold.</returns>
		private List<IShapeBuilderConfiguration> RemoveSegments(List<IShapeBuilderConfiguration> configurations, double beginDistance,double endDistance)
		{
			List<IShapeBuilderConfiguration> resultConfigurations=new List<IShapeBuilderConfiguration>();
			List<SegmentConfiguration> currentSegments=null;
			// The slope of the bond axis decides how much tolerance is added when a segment is
			// tested against the gap.
			double slope=GeometricOperations.Slope(pointBeginCenter.X,pointBeginCenter.Y,pointEndCenter.X,pointEndCenter.Y);
			//Process all configurations of the form
			foreach (IShapeBuilderConfiguration currentConfiguration in configurations)
			{
				currentSegments=new List<SegmentConfiguration>();
				//Process all segmentconfigurations
				foreach(SegmentConfiguration segmentConfiguration in ((SplineConfiguration)currentConfiguration).Segments)
				{	//calculate the distance from the start point to the segment intersection points.
					// Each segment end is projected onto the bond axis, so wave points on either
					// side of the axis are compared by their position along the bond.
					double beginSegmentDistance=GeometricOperations.Distance(pointBeginCenter,CalculateWavyIntersectionPoint(segmentConfiguration.BeginPoint));
					double endSegmentDistance=GeometricOperations.Distance(pointBeginCenter,CalculateWavyIntersectionPoint(segmentConfiguration.EndPoint));

					double adjustment=0;
					// For shallow axes, with |slope| below 1, one unit of tolerance widens the
					// gap: a full unit before it starts and half a unit after it ends. Steeper
					// axes get no tolerance.
					if (Math.Abs(slope)>=0 && Math.Abs(slope)<1)
					{
						adjustment=1;
					}
					//if both segement points are not within the interval concerned add it to the list
					if (( (endSegmentDistance+adjustment)<beginDistance )|| ((beginSegmentDistance-adjustment/2)>endDistance))
					{
						currentSegments.Add(segmentConfiguration);
					}
					else
					{
						//if there is already some configurations, then add the configuration to the result list and create new list for the next bold.
						if (currentSegments.Count>0)
						{
							// Runs never join across a gap, so one input spline can turn into
							// several splines in the result.
							resultConfigurations.Add(new SplineConfiguration(currentSegments));
							currentSegments=new List<SegmentConfiguration>();
						}
					}
				}
				//if there is already some configurations, then add the configuration to the result list and create new list for the next bold.
				if (currentSegments.Count>0)
				{
					resultConfigurations.Add(new SplineConfiguration(currentSegments));					
				}
			}
			
			// This can be empty when every segment falls inside the gap.
			return resultConfigurations;
		}
		
		/// <summary>Calculate the intersection of the SegmentConfiguration first wavy bond begin end whith the 
		/// vertical line having the wavy begin point and the wavy end point as parameters with a slope of 90 degrees.</summary>
		/// <param name="wavyBeginPoint">Wavy current point begin.</param>
		/// <returns>Point value of the intersection.</returns>
		private Point CalculateWavyIntersectionPoint(Point wavyBeginPoint)
		{
			//calculate the angle between the wavy points
			double angle=GeometricOperations.Angle(pointBeginCenter,pointEndCenter);
			//apply an offset to the angle of 90 degrees
			Point endPoint=GeometricOperations.Offset(wavyBeginPoint,angle+(Math.PI/2),1);
			//get the intersection of the perpendicular line with the wavy points
			return GeometricOperations.Intersection(pointBeginCenter,pointEndCenter,wavyBeginPoint,endPoint);
		}

		/// <summary>Cleanup of all necesary stuff.</summary>
		protected override void Cleanup()
		{
			base.Cleanup();
		}
    }
    
    /// <summary> Custom comparer to sort by range. </summary>
    public class Comparator : System.Collections.Generic.IComparer<SegmentConfiguration>
    {
      /// <summary> comparer method to comply with the interface. </summary>
      /// <param name="firstElement"> first prameter to compare.</param>
      /// <param name="newElement"> second parameter to compare.</param>
      public int Compare(SegmentConfiguration firstElement, SegmentConfiguration newElement)
      {
         double first = firstElement.BeginPoint.X;
         double second = newElement.BeginPoint.X;
         int value = 0;


         if (first > second)
         {
            value = 1;
         }
         else if (first < second)
         {
            value = -1;
         }
         else
         {
            value = 1;
         }
         return value;

      }
    }
}
