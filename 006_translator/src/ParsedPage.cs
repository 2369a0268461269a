/*
 * Holds one parsed page: a number fixed at construction, two settable coordinate pairs X1/Y1 and
 * X2/Y2, and, through ParsedObject, child elements of any IParsedObject kind plus attributes, an
 * owner and a z-order.
 */
namespace translator
{
    public class ParsedPage : ParsedObject<IParsedObject>, IParsedPage, IParsedObject
    {
        private int myNumber;

        private double myX1;

        private double myY1;

        private double myX2;

        private double myY2;

        /// <summary>
        /// The page number can be set only here, because Number has no setter.
        /// </summary>
        public ParsedPage(int number)
        {
            this.myNumber = number;
        }

        #region Queries

        public int Number
        {
            get
            {
                return myNumber;
            }
        }

        /// <summary>
        /// The coordinates start at 0 and are not checked against each other, so X1 may be larger
        /// than X2.
        /// </summary>
        public double X1
        {
            get
            {
                return this.myX1;
            }
            set
            {
                this.myX1 = value;
            }
        }

        public double Y1
        {
            get
            {
                return this.myY1;
            }
            set
            {
                this.myY1 = value;
            }
        }

        public double X2
        {
            get
            {
                return this.myX2;
            }
            set
            {
                this.myX2 = value;
            }
        }

        public double Y2
        {
            get
            {
                return this.myY2;
            }
            set
            {
                this.myY2 = value;
            }
        }

        #endregion

    }
}
