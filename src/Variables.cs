 /*
  * Names the integer codes for property data types and object kinds. The DataType values are
  * compared with each row's DATA_TYPE during search validation.
  */
 using System;

namespace CustomProperties
{
    /// <summary>
    /// Data Type constants
    /// </summary>
    public static class DataType
    {
        public const int Text = 1;
        public const int Number = 0;
        public const int Date = 3;
        public const int Decimal = 2;
    }

    /// <summary>
    /// These codes differ from CustomObjectType; for example, Task is 3 here but 1 there.
    /// </summary>
    public static class ObjectType
    {
        public const int Document = 1;
        public const int OrderSystem = 2;
        public const int Task = 3;
        public const int Part = 4;
        public const int PartGroup = 5;
        public const int WBS = 6;
        public const int Order = 7;
    }
}
