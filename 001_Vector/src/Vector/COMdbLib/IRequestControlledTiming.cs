/*
 * Describes request-driven timing: a response time range, a set of conditions, and an optional
 * final repetition count read through a ref output.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IRequestControlledTiming : ICOMdbLibObject
    {
        IFlexRayTimeRange ResponseTimeRange { get; }
        IOptionalPropertyResult GetFinalRepetitions(ref Int32 valueOut);		
        IConditionSet Conditions { get; }
    }
}
