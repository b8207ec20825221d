/*
 * Optional XML-format signal values: a default value, the limits of the not-valid range, and a
 * clamp-15-off setting.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXMLSignalSpecialValues
    {
          IOptionalPropertyResult GetDefaultValue(ref Int64 valueOut);
          /// <summary>
          /// The not-valid limits are read separately, so one can be present while the other
          /// reports as unavailable.
          /// </summary>
          IOptionalPropertyResult GetNotValidValueUpperLimit(ref Int64 valueOut);
          IOptionalPropertyResult GetNotValidValueLowerLimit(ref Int64 valueOut);
          IOptionalPropertyResult GetClamp15Off(ref SignalParam_CLAMP_15_OFF valueOut);
    }
}
