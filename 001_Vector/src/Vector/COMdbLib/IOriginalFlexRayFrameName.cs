/*
 * Internal record of a FlexRay frame name together with its cycle, repetition and cycle offset.
 */
namespace Vector.COMdbLib
{
    using System;

    internal interface IOriginalFlexRayFrameName : ICOMdbLibObject
    {
        Int32 Cycle { get; }
        String OriginalFrameName { get; }
        Int32 Repetition { get; }
        Int32 CycleOffset { get; }	
    }
}
