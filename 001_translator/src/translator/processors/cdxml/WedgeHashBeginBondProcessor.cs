using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using translator.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using translator.domain.cdxml;

namespace translator.processors.cdxml
{
	/// <summary>This is cdxml processor that build configurarion(structure that represents output form) of wedge hash begin line. </summary>
	/// <typeparam name="E">type of cdxml environment class.</typeparam>
	public class WedgeHashBeginBondProcessor<E> : BondProcessor<E> where E:translator.Environment
	{
        /// <summary>Line used to calulate the intersection of the hashes.</summary>
        private const string BOND_LINE = "bondLine";

        /// <summary>Name of the bond.</summary>
        private const string WEDGED_HASH_BEGIN_BOND = "Wedged Hash Begin Bond";

		/// <summary>Constructor of the class.</summary>
		public WedgeHashBeginBondProcessor() : base()
		{
		}
		
	
		
		/// <summary>Organize data from the element and environment to prepare the generation of the output form.</summary>
		protected override void Process()
		{
			CDXMLEnvironment cdxmlenvironment=((CDXMLEnvironment)(object) Environment);
			IShapeBuilderConfiguration resultingConfiguration=null;
			List<IShapeBuilderConfiguration> hashLines=new List<IShapeBuilderConfiguration>();
			
			//initialize the join points of the bond
			InitializeBondJoinPoints();
			
			//Calculate the perpendicular angle of the bond to use it in the calculations
			double perpendicularAngle=bondAngle+(Math.PI/2);
			
			// Calculate the bond line values
			double beginX=pointBeginCenter.X;
			double beginY=pointBeginCenter.Y;
			
			double endX=pointEndCenter.X;
			double endY=pointEndCenter.Y;


            double bondLength = GeometricOperations.Distance(beginX, beginY, endX, endY);
            
            // Calculate the hashSpacing/lineWidth factor
			double newLineWidth=0;

			// the number of hashes, at least one
			int numberOfHashes=1;
			
			// this is a magic factor used to determine the witdh of the hashes based upon the length of the bond. 
			//(ratio of the hash width and the bond length)
			double hashWidthFactor=1.0;

			// this is the multiplier applied to determine where will be the position of the next hash. This is the ratio of 
			// the hashSpacing and the bond lenght
			double hashSpacingFactor=0;
			
			// if the bond has a length
			if (bondLength>0)
			{
				// update the required info for the hashes
				double defaultHashWidth=LineWidth;
				// The hash count comes from the room left after one hash width, divided by the
				// spacing and rounded. For example, length 30, width 2 and spacing 4 give
				// round(30) / 4 = 7.5, which rounds to 8.
				numberOfHashes=(int) Math.Round((bondLength-defaultHashWidth+(HashSpacing/2))/HashSpacing);
				hashWidthFactor=defaultHashWidth/bondLength;
				// A bond too short for even one spaced hash is drawn as a single hash that covers
				// the whole length.
				if (numberOfHashes<=0)
				{
				 	numberOfHashes=1;	
				 	hashWidthFactor=1.0;
				}
			
				if (numberOfHashes>1)
				{
					// The space between hashes is the length not taken by hashes, divided over the
					// n-1 gaps, as a fraction of the length. With the numbers above, (30-16)/7/30
					// gives a factor of about 0.067.
					hashSpacingFactor=((bondLength-numberOfHashes*defaultHashWidth)/(numberOfHashes-1))/bondLength;
				}
			}
			
			
			// calculate the total begin and end points of the bond.
			Point beginPoint=new Point(beginX,beginY);
			Point endPoint=new Point(endX,endY);
			
			// The GeometricLine receives LineWidth then 1.5×BoldWidth here. The end-bond processor
			// passes them in the reverse order, so the wedge narrows or widens toward the opposite
			// end.
			newLineWidth=this.BoldWidth*(3.0/2.0);			
			Point lineBeginPoint=new Point(beginPoint.X,beginPoint.Y);
			Point lineEndPoint=new Point(endPoint.X,endPoint.Y);
			GeometricLine bondLine=new GeometricLine(BOND_LINE, lineBeginPoint,lineEndPoint,LineWidth,newLineWidth);

			
			/* for every hash
			 *   calculate the magic factor and use it to determine the position on the bond line where this hash would be
			 *   and move it by one hashWidthFactor and one extra hashSpacingFactor, both are used because there are numberofhashes-1 
			 *   spaces in the bond between the hashes.
			 *   
			 *   Then use this point as the start of the calculation of the rest of the points defining the polygon for this hash.
			 *   
			 *  calculate one point by offset from the startPoint
			 *  
			 *  calulae the intersections of this point with the two lines defining the sides of the hash
			 *  
			 *  and get the left and right points of the hash.
			 *  
			 *  
			 *  Repeat the process for the end point.
			 *  
			 *  then build a polygon from these end-start and left/right points
			 */ 
			for(int i=0;i<numberOfHashes;i++)
			{
				// Hash i starts after i hash widths plus i gaps, and ends one hash width further
				// on. The last hash therefore ends exactly at the bond end.
				Point hashOrigin=GeometricOperations.Offset(beginPoint.X,beginPoint.Y,bondAngle,bondLength*i*(hashWidthFactor+hashSpacingFactor));
				Point hashEnd=GeometricOperations.Offset(beginPoint.X,beginPoint.Y,bondAngle,bondLength*((i+1)*hashWidthFactor+i*hashSpacingFactor));
				
				Point hashOriginLeft=GeometricOperations.Offset(hashOrigin.X,hashOrigin.Y,perpendicularAngle,LineWidth);
				// The perpendicular through the hash position is clipped to the wedge sides, so
				// each hash is exactly as wide as the wedge at that point.
				hashOriginLeft=GeometricOperations.Intersection(hashOrigin.X,hashOrigin.Y,hashOriginLeft.X,hashOriginLeft.Y,
				                                   bondLine.LeftBegin.X,bondLine.LeftBegin.Y,bondLine.LeftEnd.X,bondLine.LeftEnd.Y);
				Point hashOriginRight=GeometricOperations.Intersection(hashOrigin.X,hashOrigin.Y,hashOriginLeft.X,hashOriginLeft.Y,
				                                   bondLine.RightBegin.X,bondLine.RightBegin.Y,bondLine.RightEnd.X,bondLine.RightEnd.Y);
				
				Point hashEndLeft=GeometricOperations.Offset(hashEnd.X,hashEnd.Y,perpendicularAngle,LineWidth);
				hashEndLeft=GeometricOperations.Intersection(hashEnd.X,hashEnd.Y,hashEndLeft.X,hashEndLeft.Y,
				                                   bondLine.LeftBegin.X,bondLine.LeftBegin.Y,bondLine.LeftEnd.X,bondLine.LeftEnd.Y);
				Point hashEndRight=GeometricOperations.Intersection(hashEnd.X,hashEnd.Y,hashEndLeft.X,hashEndLeft.Y,
				                                   bondLine.RightBegin.X,bondLine.RightBegin.Y,bondLine.RightEnd.X,bondLine.RightEnd.Y);
				// The points go left, right, right, left so the closed polygon does not cross
				// itself.
				List<Point> points=new List<Point>();
				points.Add(hashOriginLeft);
				points.Add(hashOriginRight);
				points.Add(hashEndRight);
				points.Add(hashEndLeft);
				
				
				SplineConfiguration hashConfiguration=new SplineConfiguration(points,true);
				hashLines.Add(hashConfiguration);
				hashConfiguration.Color=Color;
				hashConfiguration.IsFill=true;
			}

            /* check for crossbonds */
            List<ParsedElement> crossBonds = cdxmlenvironment.GetCrossBonds(Element.Id);
            if (crossBonds != null)
            {
                // With cross bonds present, the hashes are merged into one region and gaps are cut
                // from it. The result then becomes a single configuration instead of a composite
                // of hashes.
                System.Drawing.Region actualRegion = CreateBondRegionFromConfigurations(hashLines);

                foreach (ParsedElement crossBond in crossBonds)
                {
                    actualRegion = base.CrossBondProcess(actualRegion, crossBond);
                }

                resultingConfiguration = base.CreateConfigurationFromRegion(actualRegion);

            }
            else
            {
                resultingConfiguration = new CompositeShapeConfiguration(WEDGED_HASH_BEGIN_BOND, hashLines);
            }

            // These properties are set after the region is built, because the rebuilt
            // configuration does not keep the colour and fill of each hash.
            resultingConfiguration.Color = Color;
            resultingConfiguration.IsFill = true;
            resultingConfiguration.ZOrder = zOrder;

			
			ResultingConfiguration=resultingConfiguration;
		}

		
		

	}
}
