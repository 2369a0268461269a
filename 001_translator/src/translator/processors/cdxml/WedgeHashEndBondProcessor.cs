using System;
using System.Collections.Generic;

using translator.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using translator.domain.cdxml;


namespace translator.processors.cdxml
{
	/// <summary>This is cdxml processor that build configurarion(structure that represents output form) of wedge hash end line. </summary>
	/// <typeparam name="E">type of cdxml environment class.</typeparam>
	public class WedgeHashEndBondProcessor<E> : BondProcessor<E> where E:translator.Environment
	{
        /// <summary>Line used to calulate the intersection of the hashes.</summary>
        private const string BOND_LINE = "bondLine";

        /// <summary>Name of the bond.</summary>
        private const string WEDGED_HASH_END_BOND = "Wedged Hash End Bond";
		public WedgeHashEndBondProcessor():base()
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
			
			double bondLength=GeometricOperations.Distance(beginX,beginY,endX,endY);
			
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
				double defaultHashWidth=LineWidth;
				// The count follows the same rule as the begin-bond processor: round((length -
				// width + spacing/2) / spacing), with a minimum of one full-length hash.
				numberOfHashes=(int) Math.Round((bondLength-defaultHashWidth+(HashSpacing/2))/HashSpacing);
				hashWidthFactor=defaultHashWidth/bondLength;

				if (numberOfHashes<=0)
				{
				 	numberOfHashes=1;	
				 	hashWidthFactor=1.0;
				}
			
				if (numberOfHashes>1)
				{
					// This is the fraction of bond length for each gap between hashes, which
					// applies only when there are at least two hashes.
					hashSpacingFactor=((bondLength-numberOfHashes*defaultHashWidth)/(numberOfHashes-1))/bondLength;
				}
			}
			
			
			// calculate the total begin and end points of the bond.
			Point beginPoint=new Point(beginX,beginY);
			Point endPoint=new Point(endX,endY);
			
			newLineWidth=this.BoldWidth*(3.0/2.0);

			Point lineBeginPoint=new Point(beginPoint.X,beginPoint.Y);
			Point lineEndPoint=new Point(endPoint.X,endPoint.Y);
			// The width arguments are swapped compared with the begin-bond processor, so the wide
			// side sits at the opposite end.
			GeometricLine bondLine=new GeometricLine(BOND_LINE, lineBeginPoint,lineEndPoint,newLineWidth,LineWidth);
			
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
				// The hashes are still placed starting from pointBeginCenter. Only the taper
				// direction differs from the begin-bond processor.
				Point hashOrigin=GeometricOperations.Offset(beginPoint.X,beginPoint.Y,bondAngle,bondLength*i*(hashWidthFactor+hashSpacingFactor));
				Point hashEnd=GeometricOperations.Offset(beginPoint.X,beginPoint.Y,bondAngle,bondLength*((i+1)*hashWidthFactor+i*hashSpacingFactor));
				
				Point hashOriginLeft=GeometricOperations.Offset(hashOrigin.X,hashOrigin.Y,perpendicularAngle,LineWidth);
				hashOriginLeft=GeometricOperations.Intersection(hashOrigin.X,hashOrigin.Y,hashOriginLeft.X,hashOriginLeft.Y,
				                                   bondLine.LeftBegin.X,bondLine.LeftBegin.Y,bondLine.LeftEnd.X,bondLine.LeftEnd.Y);
				Point hashOriginRight=GeometricOperations.Intersection(hashOrigin.X,hashOrigin.Y,hashOriginLeft.X,hashOriginLeft.Y,
				                                   bondLine.RightBegin.X,bondLine.RightBegin.Y,bondLine.RightEnd.X,bondLine.RightEnd.Y);
				
				Point hashEndLeft=GeometricOperations.Offset(hashEnd.X,hashEnd.Y,perpendicularAngle,LineWidth);
				hashEndLeft=GeometricOperations.Intersection(hashEnd.X,hashEnd.Y,hashEndLeft.X,hashEndLeft.Y,
				                                   bondLine.LeftBegin.X,bondLine.LeftBegin.Y,bondLine.LeftEnd.X,bondLine.LeftEnd.Y);
				Point hashEndRight=GeometricOperations.Intersection(hashEnd.X,hashEnd.Y,hashEndLeft.X,hashEndLeft.Y,
				                                   bondLine.RightBegin.X,bondLine.RightBegin.Y,bondLine.RightEnd.X,bondLine.RightEnd.Y);
				List<Point> points=new List<Point>();
				points.Add(hashOriginLeft);
				points.Add(hashOriginRight);
				points.Add(hashEndRight);
				points.Add(hashEndLeft);
				
				
				SplineConfiguration hashConfiguration=new SplineConfiguration(points,true);
				hashLines.Add(hashConfiguration);
				hashConfiguration.Color=this.Color;
				hashConfiguration.IsFill=true;
				
			}

            /* check for crossbonds */
            List<ParsedElement> crossBonds = cdxmlenvironment.GetCrossBonds(Element.Id);
            if (crossBonds != null)
            {
                // The hashes are merged into one region so that each cross bond can cut its gap
                // across all of them at once.
                System.Drawing.Region actualRegion = CreateBondRegionFromConfigurations(hashLines);

                foreach (ParsedElement crossBond in crossBonds)
                {
                    actualRegion = base.CrossBondProcess(actualRegion, crossBond);
                }

                resultingConfiguration = base.CreateConfigurationFromRegion(actualRegion);

                // This early assignment is overwritten below by the same value.
                ResultingConfiguration = resultingConfiguration;
            }
            else
            {
                resultingConfiguration = new CompositeShapeConfiguration(WEDGED_HASH_END_BOND, hashLines);
            }
            resultingConfiguration.Color = Color;
            resultingConfiguration.IsFill = true;
            resultingConfiguration.ZOrder = zOrder;

			ResultingConfiguration=resultingConfiguration;
		}
		
	
	}

}
