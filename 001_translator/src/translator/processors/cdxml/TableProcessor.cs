	using System;
	using System.Collections.Generic;
	using System.Text;

	using translator;
	using translator.cdxml;
	using translator.graphics;
	using translator.graphics.shapes.builders.configurations;
	using translator.utils;

	namespace translator.processors.cdxml
	{
		/// <summary>
		/// Turns each table page into a filled background rectangle, then draws the grid lines
		/// between all distinct x and y page edges, styled by the borders the pages declare.
		/// </summary>
		public class TableProcessor<E>: CDXMLProcessor<E> where E : Environment
		{
			private const string DEFAULT_ID = "Default";
			
			/// <summary>
			/// Used for any grid segment no page declared a border for: black, width 1, empty line
			/// type so it is drawn solid.
			/// </summary>
			private BorderProperty defaultProperty = new BorderProperty(DEFAULT_ID);
			private Dictionary<string, BorderProperty> borderProperties = new Dictionary<string, BorderProperty>();

			public TableProcessor() {}
			
			protected override void Process()
			{
				CDXMLEnvironment environment = (CDXMLEnvironment)(object)this.Environment;
				ParsedElement table = this.Element;
				
				string id = "";
				Comparator comparator = new Comparator();
				List<double> xs = new List<double>();
				List<double> ys = new List<double>();
				ICollection<IShapeBuilderConfiguration> shapeConfigurations = new List<IShapeBuilderConfiguration>(); 
				
				foreach (ParsedElement tablePage in table.GetElements("TablePage"))
				{
					string boundingBoxString = tablePage.GetAttribute("BoundsInParent");
					List<Point> boundingBox = ParsePoints(boundingBoxString, tablePage);
					Point start = boundingBox[0];
					// The last parsed point is taken as the far corner, so a box string with more
					// than two points still yields its outer corner.
					Point end = boundingBox[boundingBox.Count - 1];
					
					// x-Positionen sammeln, um später Minima und Maxima zu ermitteln (vgl. unten)
					if(!xs.Contains(start.X)) {
						xs.Add(start.X);
					}
					if(!xs.Contains(end.X)) {
						xs.Add(end.X);
					}
					// Both lists stay sorted and free of duplicates, so neighbouring entries are
					// always adjacent grid lines.
					xs.Sort();
					
					// y-Positionen sammeln
					if(!ys.Contains(start.Y)) {
						ys.Add(start.Y);
					}
					if (!ys.Contains(end.Y)) {
						ys.Add(end.Y);
					}
					ys.Sort();
					
					// Hintergrund der Tabelle zeichnen
					RectangleConfiguration background = new RectangleConfiguration(start, end);
					background.ShapeRendering = ShapeRendering.crispEdges;
					background.Color = ConvertColor(environment.BackgroundColor);
					background.IsFill = true;
					shapeConfigurations.Add(background);
					
					// Informationen zu den Tabellenborders zusammentragen
					foreach (ParsedElement tableBorder in tablePage.GetElements("Border"))
					{
						string side = tableBorder.GetAttribute("Side");
						string borderId = "";
						
						// A vertical side is keyed by its x and its y span, a horizontal side by
						// its y and its x span; the drawing loops build the same keys to find them
						// again.
						if (side.Equals("right")) {
							borderId = CreateId(end.X, start.Y, end.Y);
						} else if (side.Equals("left")) {
							borderId = CreateId(start.X, start.Y, end.Y);
						} else if (side.Equals("top")) {
							borderId = CreateId(start.Y, start.X, end.X);
						} else if (side.Equals("bottom")) {
							borderId = CreateId(end.Y, start.X, end.X);
						}
						
						// falls Linien doppelt gemalt werden
						if ((!borderProperties.ContainsKey(borderId)) || 
						    borderProperties.ContainsKey(borderId) && borderProperties[borderId] == null)
						{
							BorderProperty property = new BorderProperty(borderId);
							
							Color color = ConvertColor(tableBorder.GetElements("Color")[0]);
							if (color != null) {
								property.Color = color;
							} else {
								property.Color = Color;
							}
							
							if (tableBorder.HasAttribute("LineWidth")) {
								// Double.Parse uses the current culture, so a decimal point in the
								// file may be misread on systems using a comma separator.
								property.StrokeWidth = Double.Parse(tableBorder.GetAttribute("LineWidth"));
							}
							
							if (tableBorder.HasAttribute("LineType")) {
								property.LineType = tableBorder.GetAttribute("LineType");
							}
							
							// The first page to declare a shared edge wins; later declarations of
							// the same edge are ignored.
							if (!borderProperties.ContainsKey(borderId)) {
								borderProperties.Add(borderId, property);
							}
						}
						
					}	// end of foreach tableBorder...
					
				}	// end of for tablePage...

				
				
				
				
				/* 
				 * Zeichnen der (Eck-)Linien enstprechend der gesammelten Infos über TablePages und Border-Informationen
				 * 
				 */
				
				double xStart = 0;
				double yStart = 0;
				double xEnd = 0;
				double yEnd = 0;
				// Every x gets a vertical line split at every consecutive y pair, e.g. ys 0, 10,
				// 20 gives segments 0-10 and 10-20 at each x.
				foreach (double currentX in xs) {
					xEnd = currentX;
					
					bool firstRun = true;
					foreach (double currentY in ys) {
						if (firstRun) {
							yStart = currentY;
							firstRun = false;
						} else {
							yEnd = currentY;
							
							SegmentConfiguration verticalConfiguration = 
								new SegmentConfiguration(new Point(xEnd, yStart), 
								                         new Point(xEnd, yEnd));
							verticalConfiguration.ShapeRendering = ShapeRendering.crispEdges;
							
							// weitere Konfigurationen der TableBorders
							id = CreateId(xEnd, yStart, yEnd);
							BorderProperty verticalProperty = 
								(borderProperties.ContainsKey(id)) ? borderProperties[id] : defaultProperty;
							verticalConfiguration.StrokeWidth = verticalProperty.StrokeWidth;
							verticalConfiguration.Color = verticalProperty.Color;
							// Dash length equals the stroke width, so thicker dashed borders get
							// longer dashes.
							if (verticalProperty.LineType.Equals("Dashed")) {
								verticalConfiguration.IsDashed = true;
								verticalConfiguration.DashLength = verticalProperty.StrokeWidth;
							}
							
							shapeConfigurations.Add(verticalConfiguration);
							// The end of this segment is the start of the next one at the same x.
							yStart = yEnd;
						}
					}
				}
				
				
				
				/*
				 * bei den horizontalen Linien die halbe StrokeWidth der angeschlossenen Linien drauf rechnen
				 * sonst ist die horizontale Linie einen halben Stroke zu kurz
				 */ 
				List<double> horizontalYs = new List<double>();
				horizontalYs.AddRange(ys);
				// Each horizontal segment is extended by half the stroke width of the vertical
				// lines at its ends, otherwise it stops half a stroke short of the corner. For
				// example, with default width 1 each end grows by 0.5.
				for (int i = 0; i < horizontalYs.Count; i++) {
					yEnd = horizontalYs[i];
					
					bool first = true;
					foreach (double currentX in xs) {
						if (first) {
							xStart = currentX;
							first = false;
						} else {
							xEnd = currentX;
							
							double left = 0;
							double right = 0;
							
							// links anstückeln
							if (i < horizontalYs.Count - 1) {
								id = CreateId(xStart, yEnd, horizontalYs[i + 1]);
								if (!borderProperties.ContainsKey(id) || 
									borderProperties.ContainsKey(id) &&
									borderProperties[id] == null) {
									left = defaultProperty.StrokeWidth / 2;
								} else {
									left = borderProperties[id].StrokeWidth / 2;
								}
								
								// rechts anstückeln
								id = CreateId(xEnd, yEnd, horizontalYs[i + 1]);
								if (!borderProperties.ContainsKey(id) || 
									borderProperties.ContainsKey(id) &&
									borderProperties[id] == null) {
									right = defaultProperty.StrokeWidth / 2;
								} else {
									right = borderProperties[id].StrokeWidth / 2;
								}
							} else {
								// With only one distinct y, i - 1 is -1 and this lookup throws.
								id = CreateId(xStart, horizontalYs[i - 1], yEnd);
								if (!borderProperties.ContainsKey(id) || 
									borderProperties.ContainsKey(id) &&
									borderProperties[id] == null) {
									left = defaultProperty.StrokeWidth / 2;
								} else {
									left = borderProperties[id].StrokeWidth / 2;
								}
								
								// rechts anstückeln
								id = CreateId(xEnd, horizontalYs[i - 1], yEnd);
								if (!borderProperties.ContainsKey(id) || 
									borderProperties.ContainsKey(id) &&
									borderProperties[id] == null) {
									right = defaultProperty.StrokeWidth / 2;
								} else {
									right = borderProperties[id].StrokeWidth / 2;
								}
							}
						
						
							id = CreateId(yEnd, xStart, xEnd);
							BorderProperty horizontalProperty = 
								(borderProperties.ContainsKey(id)) ? borderProperties[id] : defaultProperty;
							SegmentConfiguration horizontalConfiguration = 
								new SegmentConfiguration(new Point(xStart - left, yEnd), 
								                         new Point(xEnd + right, yEnd));
							horizontalConfiguration.ShapeRendering = ShapeRendering.crispEdges;
							horizontalConfiguration.StrokeWidth = horizontalProperty.StrokeWidth;
							horizontalConfiguration.Color = horizontalProperty.Color;
							if (horizontalProperty.LineType.Equals("Dashed")) {
								horizontalConfiguration.IsDashed = true;
								horizontalConfiguration.DashLength = horizontalProperty.StrokeWidth;
							}
							
							shapeConfigurations.Add(horizontalConfiguration);
							
							
							xStart = xEnd;
						}
					}
				}
				
				
				// die ResultingConfiguration der gesamten Eckinformationen
				CompositeShapeConfiguration tableConfiguration = 
					new CompositeShapeConfiguration("Table", shapeConfigurations);
	
				// The whole table is returned as one composite shape drawn at this element's
				// z-order.
				tableConfiguration.ZOrder = this.ZOrder;
				ResultingConfiguration = tableConfiguration;
			}
			
			private string CreateId(string coordinate1, string coordinate2, string coordinate3)
			{
				// Parses the strings with the current culture before building the key, so they
				// match the keys built from double coordinates.
				return CreateId(Double.Parse(coordinate1), Double.Parse(coordinate2), Double.Parse(coordinate3));
			}
			
			private string CreateId(double coordinate1, double coordinate2, double coordinate3)
			{
				// Keys depend on the default double-to-string format, so two coordinates only
				// match if they print identically, e.g. 12.5, 0 and 40 give "12.5-0-40".
				StringBuilder id = new StringBuilder();
				id.Append(coordinate1);
				id.Append("-");
				id.Append(coordinate2);
				id.Append("-");
				id.Append(coordinate3);
				
				return id.ToString();
			}
			
			
			/**************************************************
			 * Innere Helferklasse, die alle
			 * zusätzlich angegebenen Eigenschaften des Borders enthält.
			 * Eindeutig gekennzeichnet ist einen Property durch seine id
			 * die wie folgt aufgebaut ist:
			 * 
			 * side ... x-start|y-start|y-end oder y-start|x-start|x-end
			 * x-start, y-start, x-end, y-end ... SVG-Koordinaten
			 * 
			 * Originalinformation: <Border side=".....">
			 * 
			 */
			private class BorderProperty
			{
				private string id;
				/// <summary>
				/// Die eindeutige ID des Borders aus der Tabelle,
				/// zusammengesetzt wie oben beschrieben.
				/// </summary>
				public string Id
				{
					get { return id; }
				}
				private Color color = new Color(0, 0, 0);
				/// <summary>
				/// Die Farbe des Borders, da die Linien nicht immer die gleiche Farbe haben
				/// kann auch der Rahmen einer Tabelle unterschiedliche Farben haben.
				/// Standard ist schwarz.
				/// </summary>
				public Color Color
				{
					set { color = value; }
					get { return color; }
				}
				private double strokeWidth = 1;
				/// <summary>
				/// Dicke der Ecklinie. Wird beim Zeichen der Ecklinien addiert,
				/// um ein korrektes Anstückeln an die Ecke zu gewährleisten.
				/// Standard ist 1 (laut CDXML-Datei).
				/// </summary>
				public double StrokeWidth
				{
					set { strokeWidth = value; }
					get { return strokeWidth; }
				}
				private string lineType = "";
				/// <summary>
				/// Gibt die Art des Borders an, solid, dashed, keine ausgelassen (Standard).
				/// Falls kein GraphicalType angegeben wird, sind Borders immer solid.
				/// </summary>
				public string LineType
				{
					set { lineType = value; }
					get { return lineType; }
				}
				
				public BorderProperty(string id)
				{
					this.id = id;
				}
				
				
				
			}	// Ende der Klasse BorderProperty
			
		}	// Ende der Hauptklasse TableProcessor
		
	}
