using Vector.COMdbLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NET
{   
   #region VFlexRayWakeUp
   
   /// <summary>
   /// class VFlexRayWakeUp : the NET implementation of a field in Vector.COMdbLib.IFlexRayWakeUp
   /// </summary>
   class VFlexRayWakeUp : FlexRayWakeUpBase, IFlexRayWakeUp, IDisposable
   {
       /// <summary>
       /// Constructor VFlexRayWakeUp
       /// </summary>
      public VFlexRayWakeUp() //constructor
      {
           
      }
      
     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VFlexRayWakeUp
}


namespace NET
{   
   #region FlexRayPDUWrapper
   
   /// <summary>
   /// class FlexRayPDUWrapper : holds a reference to a Vector.COMdbLib.IFlexRayPDU
   /// </summary>
   class FlexRayPDUWrapper : IDisposable
   {
          /// <summary>
          /// Zero until Init has run. ReferenceHolder.Init receives this flag by reference along
          /// with the reference field.
          /// </summary>
          private int m_bInitialized;
          private Vector.COMdbLib.IFlexRayPDU m_refIF;

       /// <summary>
       /// Constructor FlexRayPDUWrapper
       /// </summary>
      public FlexRayPDUWrapper() //constructor
      {     
         m_bInitialized = 0;
      }
      
     public void Init(Vector.COMdbLib.IFlexRayPDU refIF)
     {
         ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
     }

     /// <summary>
     /// Returns null until Init has stored a reference.
     /// </summary>
     public Vector.COMdbLib.IFlexRayPDU Get()
     {
         return m_refIF;
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// IsInitialized : declaration of the method IsInitialized of class FlexRayPDUWrapper
     /// </summary>
     /// <returns>value of the method</returns>
     //---------------------------------------------------------------------------

     public int IsInitialized()
     {         
         int result = 0;    
         // The flag is copied into a local, so the caller gets a snapshot. Zero means Init has not
         // yet run.
         System.Threading.Interlocked.Exchange(ref result, this.m_bInitialized);
         return result;         
         
     }
     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // FlexRayPDUWrapper
}


namespace NET
{   
   #region FlexRayFrameWrapper
   
   /// <summary>
   /// class FlexRayFrameWrapper : holds a reference to a Vector.COMdbLib.IFlexRayFrame
   /// </summary>
   class FlexRayFrameWrapper : IDisposable
   {
          /// <summary>
          /// Same contract as FlexRayPDUWrapper: zero until Init has run.
          /// </summary>
          private int m_bInitialized;
          private Vector.COMdbLib.IFlexRayFrame m_refIF;

       /// <summary>
       /// Constructor FlexRayFrameWrapper
       /// </summary>
      public FlexRayFrameWrapper() //constructor
      {     
         m_bInitialized = 0;
      }
      
     public void Init(Vector.COMdbLib.IFlexRayFrame refIF)
     {
         ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
     }

     /// <summary>
     /// Returns null until Init has stored a reference.
     /// </summary>
     public Vector.COMdbLib.IFlexRayFrame Get()
     {
         return m_refIF;
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// IsInitialized : declaration of the method IsInitialized of class FlexRayFrameWrapper
     /// </summary>
     /// <returns>value of the method</returns>
     //---------------------------------------------------------------------------

     public int IsInitialized()
     {         
         int result = 0;    
         System.Threading.Interlocked.Exchange(ref result, this.m_bInitialized);
         return result;         
         
     }
     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // FlexRayFrameWrapper
}


namespace NET
{   
   #region MappedFlexRayPDUBase
   
   /// <summary>
   /// class MappedFlexRayPDUBase : the NET implementation of a field in Vector.COMdbLib.IMappedFlexRayPDU
   /// </summary>
   class MappedFlexRayPDUBase : VCOMdbLibObjectImpl, IDisposable
   {
      
          #region private fields
          /// <summary>
          /// Null until InitializeDataLink runs. Startbit, GetUpdateBitPosition and
          /// CalculateUpdateBitPosition dereference it without a check.
          /// </summary>
          unsafe private InternalStorage.FlexRay.MappedFlexRayPDU* m_pMappedFlexRayPDU;
          /// <summary>
          /// Both wrappers are created in the constructor but only filled in the late phase, so
          /// FlexRayPDU and FlexRayFrame return null before that.
          /// </summary>
          private readonly FlexRayPDUWrapper m_FlexRayPDU;
          private readonly FlexRayFrameWrapper m_FlexRayFrame;
          
         /// <summary>
         /// False means GetUpdateBitPosition reports the value stored in the record. True means it
         /// reports m_UpdateBitPosition, computed during late initialization.
         /// </summary>
         private bool m_bCalculateUpdateBit;
         private int m_UpdateBitPosition;
         /// <summary>
         /// Created once in the constructor, so the instance registered with AddLateInitObject is
         /// always this one.
         /// </summary>
         LateInitMediator m_LateInitMediator;
         /// <summary>
         /// LateInitMediator : declaration of the class LateInitMediator
         /// wrapper to call the non public methode early, because an outer implmentation
         /// class this.m_ObjectIfc can not call non public methodes of this class
         /// </summary>
        //------------------------------------------------------------------------
         private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
         //------------------------------------------------------------------------
         {
           /// <summary>
           /// Back pointer to the owning object, which receives every forwarded late initialization
           /// call.
           /// </summary>
           private MappedFlexRayPDUBase m_ObjImpl;
         
           //------------------------------------------------------------------------
           /// <summary>
           /// DoLateInitialization : implementation of the interface operation DoLateInitialization
           /// </summary>
           public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
           {
             unchecked
             {
               this.m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
             }
           }
           
           //------------------------------------------------------------------------
           /// <summary>
           /// LateInitMediator : declaration of the method  LateInitMediator of class LateInitMediator
           /// </summary>
           public LateInitMediator(MappedFlexRayPDUBase objImpl)
           //------------------------------------------------------------------------
           {
             m_ObjImpl = objImpl ;   // backpointer as parameter
            }
         }

         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.IMappedFlexRayPDU
     /// <summary>
     /// Read from the record on every call, not cached.
     /// </summary>
     public virtual unsafe UInt32 Startbit
     { 
          get
      { 
              unchecked
     {
        return m_pMappedFlexRayPDU->Startbit;
     }
      } 
     }

     /// <summary>
     /// FlexRayPDU : declaration of the method FlexRayPDU of class MappedFlexRayPDUBase
     /// </summary>
     public virtual IFlexRayPDU FlexRayPDU
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_FlexRayPDU.Get();
          }   }

     /// <summary>
     /// FlexRayFrame : declaration of the method FlexRayFrame of class MappedFlexRayPDUBase
     /// </summary>
     public virtual IFlexRayFrame FlexRayFrame
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_FlexRayFrame.Get();
          }   }

     //---------------------------------------------------------------------------
     /// <summary>
     /// CalculateUpdateBitPosition : declaration of the method  CalculateUpdateBitPosition of class MappedFlexRayPDUBase
     /// </summary>
     /// <returns>value of the method</returns>
     //---------------------------------------------------------------------------
     public unsafe Int32 CalculateUpdateBitPosition()
     {
         // Reads this.FlexRayFrame, so it can only run after late initialization has filled the
         // frame wrapper. Before that, FlexRayFrame is null.
         UInt32 i;
         unchecked
         {
            UInt32 actualPayloadLengthInBytes = (uint)this.FlexRayFrame.PayLoadLength;
         
         // An empty payload returns 0 here. Without this check, the unsigned expression below
         // would wrap to UInt32.MaxValue instead of going negative.
         if( actualPayloadLengthInBytes == 0 )
         {
             return 0;
         }
      
         // Starts at the last bit of the payload. A 4-byte payload gives 31.
         UInt32 updateBitPositionInFramePayload = actualPayloadLengthInBytes*8 - 1;
      
         Vector.COMdbLib.IMappedFlexRayPDUSet mappedFlexRayPDUs = this.FlexRayFrame.MappedFlexRayPDUs;
         // Each PDU in the same frame that starts before this one moves the position one bit down.
         // This PDU never counts itself, because its start bit is not less than its own.
         for( i = 0; i < mappedFlexRayPDUs.Count; ++i )
         {
            if( mappedFlexRayPDUs[i].Startbit < m_pMappedFlexRayPDU->Startbit )
            {
               --updateBitPositionInFramePayload;
            }

         }
      
         // Keeps the byte and mirrors the bit inside it: bit b of byte n becomes bit 7 - b of byte
         // n. Example: 4-byte payload with two PDUs starting earlier gives 31 - 2 = 29, then 29 /
         // 8 * 8 = 24 and 29 % 8 = 5, so the result is 24 - 5 + 7 = 26.
         return (int)(updateBitPositionInFramePayload/8)*8 - (int)(updateBitPositionInFramePayload % 8) + 7;
      }
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// GetUpdateBitPosition : declaration of the method GetUpdateBitPosition of class MappedFlexRayPDUBase
     /// </summary>
     /// <returns>value of the method</returns>
     //---------------------------------------------------------------------------
     public virtual unsafe IOptionalPropertyResult GetUpdateBitPosition( ref System.Int32 valueOut)
     {
         unchecked
         {
         // With calculation enabled, the computed value is reported as available, even when the
         // record carries no update bit position.
         if( !m_bCalculateUpdateBit )
         {
            // Returning not available leaves valueOut unchanged.
            if( m_pMappedFlexRayPDU->HasUpdateBitPosition == 0 )
               return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            valueOut = m_pMappedFlexRayPDU->UpdateBitPosition;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
         }
         else
         {
            valueOut = m_UpdateBitPosition;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
         }
      }
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// ResetMapping : declaration of the method ResetMapping of class MappedFlexRayPDUBase
     /// </summary>
     //---------------------------------------------------------------------------
     public void ResetMapping()
     {
     }

     #endregion //NET public interfacefederates for Vector.COMdbLib.IMappedFlexRayPDU

     #region VDB internal methods
     
     //---------------------------------------------------------------------------
     unsafe public MappedFlexRayPDUBase()
     //---------------------------------------------------------------------------
     {
         m_pMappedFlexRayPDU = (InternalStorage.FlexRay.MappedFlexRayPDU*)0;
         // The wrappers and the mediator exist from construction, so late initialization only
         // fills them and never creates them.
         m_FlexRayPDU = new FlexRayPDUWrapper();
         m_FlexRayFrame = new FlexRayFrameWrapper();
         m_bCalculateUpdateBit = false;
         m_UpdateBitPosition = 0;
         m_LateInitMediator = new LateInitMediator(this);
      }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InitializeDataLink : stores the pool record of this object
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InitializeDataLink(InternalStorage.FlexRay.MappedFlexRayPDU* dataStruct)
     {
         // Must precede InitializeEnvironment and late initialization, both of which read the
         // stored record.
         base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
         m_pMappedFlexRayPDU = dataStruct;
     }

     public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
     {
         base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
         // Only registers the mediator. The PDU and frame references are resolved later, once
         // every NET object exists.
         AddLateInitObject(m_LateInitMediator);
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InternalDoLateInitialization : calculates the update bit position when the open options ask for it.
     /// This method must only be called by the late initialization support methods.
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
     {
         // The frame wrapper must be filled before CalculateUpdateBitPosition runs, because that
         // method reads this.FlexRayFrame.
         m_FlexRayPDU.Init((IFlexRayPDU)GetPoolObject(m_pMappedFlexRayPDU->FlexRayPDU));
         m_FlexRayFrame.Init((IFlexRayFrame)GetPoolObject(m_pMappedFlexRayPDU->FlexRayFrame));
         // Any configuration other than kNoUpdateBitPositionCalculation turns calculation on.
         if( lateInitInfos.CalculateUpdateBit == ILateInitInfos.UpdateBitPositionCalculationConfiguration.kNoUpdateBitPositionCalculation )
         {
            m_bCalculateUpdateBit = false;
         }
         else
         {
            // The value is computed before the flag is switched on.
            m_UpdateBitPosition = this.CalculateUpdateBitPosition();
            m_bCalculateUpdateBit = true;
         }
     }
     #endregion // VDB internal methods.

     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) disposes the embedded objects of this class
      /// when disposing equals true.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            if(disposing)
            {
                // The finally disposes the PDU wrapper even when disposing the frame wrapper
                // throws.
                try   
                    {
                  m_FlexRayFrame.Dispose();       
               } 
                    finally 
                 {
                    m_FlexRayPDU.Dispose();       
                }
            }
        
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // MappedFlexRayPDUBase
}


namespace NET
{   
   #region VMappedFlexRayPDU
   
   /// <summary>
   /// class VMappedFlexRayPDU : the NET implementation of a field in Vector.COMdbLib.IMappedFlexRayPDU
   /// </summary>
   class VMappedFlexRayPDU : MappedFlexRayPDUBase, IMappedFlexRayPDU
   {
       /// <summary>
       /// Constructor VMappedFlexRayPDU
       /// </summary>
      public VMappedFlexRayPDU() //constructor
      {
           
      }
      #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) forwards the dispose status to the base class implementation.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            // Both branches pass the received flag on unchanged, so this behaves the same as
            // base.Dispose(disposing).
            if(disposing)
            {
                    // Call the base class implementation.
                     base.Dispose(true);
            }
            else
            {
         // Call the base class implementation.
         base.Dispose(false);
            }
     }

     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VMappedFlexRayPDU
}


namespace NET
{   
   #region RequestControlledTimingBase
   /// <summary>
   /// class RequestControlledTimingBase : the NET implementation of a field in Vector.COMdbLib.IRequestControlledTiming
   /// </summary>
   class RequestControlledTimingBase : VCOMdbLibObjectImpl, IDisposable
   {
      
          #region private fields
          unsafe private InternalStorage.FlexRay.RequestControlledTiming* m_pRequestControlledTiming;
          /// <summary>
          /// Filled in the late phase. ResponseTimeRange returns null until then.
          /// </summary>
          private readonly FlexRayTimeRangeHolder m_ResponseTimeRange;
          /// <summary>
          /// Null until late initialization builds the set.
          /// </summary>
          private IConditionSet m_ConditionSet;
         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.IRequestControlledTiming

     /// <summary>
     /// ResponseTimeRange : declaration of the method ResponseTimeRange of class RequestControlledTimingBase
     /// </summary>
     public virtual IFlexRayTimeRange ResponseTimeRange
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_ResponseTimeRange.Get();
          }   }
     
     public virtual unsafe IOptionalPropertyResult GetFinalRepetitions( ref System.Int32 valueOut)
     {
         unchecked
         {
            InternalStorage.FlexRay.RequestControlledTiming* pRequestControlledTiming = m_pRequestControlledTiming;
         // Bit 0x1 of m_GenerationFlags marks FinalRepetitions as present. When the bit is clear,
         // valueOut keeps its previous value.
         if( (pRequestControlledTiming->m_GenerationFlags & 0x00000001) != 0x00000001 )
         {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
         }
         else
         {
            valueOut = pRequestControlledTiming->FinalRepetitions;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
         }
      }
     }

     /// <summary>
     /// Conditions : declaration of the method Conditions of class RequestControlledTimingBase
     /// </summary>
     public virtual IConditionSet Conditions
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_ConditionSet;
          }   }

     //---------------------------------------------------------------------------
     /// <summary>
     /// ResetTiming : declaration of the method ResetTiming of class RequestControlledTimingBase
     /// </summary>
     //---------------------------------------------------------------------------
     public void ResetTiming()
     {
     }

     #endregion //NET public interfacefederates for Vector.COMdbLib.IRequestControlledTiming

     #region VDB internal methods
     
     //---------------------------------------------------------------------------
     unsafe public RequestControlledTimingBase()
     //---------------------------------------------------------------------------
     {
         m_pRequestControlledTiming = (InternalStorage.FlexRay.RequestControlledTiming*)0;
         m_ResponseTimeRange = new FlexRayTimeRangeHolder();
      }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InitializeDataLink : stores the pool record of this object
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InitializeDataLink(InternalStorage.FlexRay.RequestControlledTiming* dataStruct)
     {
         base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
         // Must be set before InitializeEnvironment and late initialization, which dereference it.
         m_pRequestControlledTiming = dataStruct;
     }

     public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
     {
         base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
         // Registration only. The forwarder calls InternalDoLateInitialization in the late phase.
         AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
     }

     // All NET objects exist: resolve the references and fill the sets.
     public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
     {
         // The cast expects the pool object to be an IFlexRayTimeRange.
         m_ResponseTimeRange.Init((IFlexRayTimeRange)GetPoolObject(m_pRequestControlledTiming->ResponseTimeRange));
         VConditionSet conditionSet = new VConditionSet();
         // The set is filled completely before it is stored, so Conditions returns either null or
         // the full set.
         conditionSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pRequestControlledTiming->Conditions);
         m_ConditionSet = conditionSet;
     }
     #endregion // VDB internal methods.

     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) disposes the embedded objects of this class
      /// when disposing equals true.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            if(disposing)
            {
                  m_ResponseTimeRange.Dispose();       
            }
        
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // RequestControlledTimingBase
}


namespace NET
{   
   #region VRequestControlledTiming
   
   /// <summary>
   /// class VRequestControlledTiming : the NET implementation of a field in Vector.COMdbLib.IRequestControlledTiming
   /// </summary>
   class VRequestControlledTiming : RequestControlledTimingBase, IRequestControlledTiming
   {
       /// <summary>
       /// Constructor VRequestControlledTiming
       /// </summary>
      public VRequestControlledTiming() //constructor
      {
           
      }
      #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) forwards the dispose status to the base class implementation.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            // Both branches forward the received flag unchanged, so this is the same as
            // base.Dispose(disposing).
            if(disposing)
            {
                    // Call the base class implementation.
                     base.Dispose(true);
            }
            else
            {
         // Call the base class implementation.
         base.Dispose(false);
            }
     }

     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VRequestControlledTiming
}


namespace NET
{   
   #region SignalTriggerBase
   /// <summary>
   /// class SignalTriggerBase : the NET implementation of a field in Vector.COMdbLib.ISignalTrigger
   /// </summary>
   class SignalTriggerBase : VCOMdbLibObjectImpl, IDisposable
   {
      
          #region private fields
          unsafe private InternalStorage.FlexRay.SignalTrigger* m_pSignalTrigger;
          /// <summary>
          /// Filled in the late phase. MappedSignal returns null until then.
          /// </summary>
          private readonly MappedSignalWrapper m_MappedSignal;
         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.ISignalTrigger

     /// <summary>
     /// MappedSignal : declaration of the method MappedSignal of class SignalTriggerBase
     /// </summary>
     public virtual IMappedSignal MappedSignal
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_MappedSignal.Get();
          }   }

     /// <summary>
     /// Read from the record on every call, so InitializeDataLink must already have run.
     /// </summary>
     public virtual unsafe TimingSignalState SignalState
     {
         get
         {
            unchecked
            {
               return m_pSignalTrigger->m_SignalState;
         }
      }
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// ResetTrigger : declaration of the method ResetTrigger of class SignalTriggerBase
     /// </summary>
     //---------------------------------------------------------------------------
     public void ResetTrigger()
     {
     }

     #endregion //NET public interfacefederates for Vector.COMdbLib.ISignalTrigger

     #region VDB internal methods
     
     //---------------------------------------------------------------------------
     unsafe public SignalTriggerBase()
     //---------------------------------------------------------------------------
     {
         m_pSignalTrigger = (InternalStorage.FlexRay.SignalTrigger*)0;
         m_MappedSignal = new MappedSignalWrapper();
      }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InitializeDataLink : stores the pool record of this object
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InitializeDataLink(InternalStorage.FlexRay.SignalTrigger* dataStruct)
     {
         base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
         m_pSignalTrigger = dataStruct;
     }

     public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
     {
         base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
         AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
     }

     // All NET objects exist: resolve the references and fill the sets.
     public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
     {
         // The cast expects the pool object to be an IMappedSignal.
         m_MappedSignal.Init((IMappedSignal)GetPoolObject(m_pSignalTrigger->MappedSignal));
     }
     #endregion // VDB internal methods.

     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) disposes the embedded objects of this class
      /// when disposing equals true.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            if(disposing)
            {
                  m_MappedSignal.Dispose();       
            }
        
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // SignalTriggerBase
}


namespace NET
{   
   #region VSignalTrigger
   
   /// <summary>
   /// class VSignalTrigger : the NET implementation of a field in Vector.COMdbLib.ISignalTrigger
   /// </summary>
   class VSignalTrigger : SignalTriggerBase, ISignalTrigger
   {
       /// <summary>
       /// Constructor VSignalTrigger
       /// </summary>
      public VSignalTrigger() //constructor
      {
           
      }
      #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) forwards the dispose status to the base class implementation.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            // Forwards the flag unchanged, so this is the same as base.Dispose(disposing).
            if(disposing)
            {
                    // Call the base class implementation.
                     base.Dispose(true);
            }
            else
            {
         // Call the base class implementation.
         base.Dispose(false);
            }
     }

     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VSignalTrigger
}


namespace NET
{   
   #region FlexRayFrameOrPDUWrapper
   
   /// <summary>
   /// class FlexRayFrameOrPDUWrapper : holds a reference to a Vector.COMdbLib.IFlexRayFrameOrPDU
   /// </summary>
   class FlexRayFrameOrPDUWrapper : IDisposable
   {
          /// <summary>
          /// Same contract as FlexRayPDUWrapper: zero until Init has run.
          /// </summary>
          private int m_bInitialized;
          private Vector.COMdbLib.IFlexRayFrameOrPDU m_refIF;

       /// <summary>
       /// Constructor FlexRayFrameOrPDUWrapper
       /// </summary>
      public FlexRayFrameOrPDUWrapper() //constructor
      {     
         m_bInitialized = 0;
      }
      
     public void Init(Vector.COMdbLib.IFlexRayFrameOrPDU refIF)
     {
         ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
     }

     /// <summary>
     /// Returns null until Init has stored a reference.
     /// </summary>
     public Vector.COMdbLib.IFlexRayFrameOrPDU Get()
     {
         return m_refIF;
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// IsInitialized : declaration of the method IsInitialized of class FlexRayFrameOrPDUWrapper
     /// </summary>
     /// <returns>value of the method</returns>
     //---------------------------------------------------------------------------

     public int IsInitialized()
     {         
         int result = 0;    
         System.Threading.Interlocked.Exchange(ref result, this.m_bInitialized);
         return result;         
         
     }
     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // FlexRayFrameOrPDUWrapper
}


namespace NET
{   
   #region XCPAssignedFrameBase
   /// <summary>
   /// class XCPAssignedFrameBase : the NET implementation of a field in Vector.COMdbLib.IXCPAssignedFrame
   /// </summary>
   class XCPAssignedFrameBase : VCOMdbLibObjectImpl, IDisposable
   {
      
          #region private fields
          unsafe private InternalStorage.FlexRay.XCPAssignedFrame* m_pXCPAssignedFrame;
         private readonly FlexRayFrameOrPDUWrapper m_FlexRayFrameOrPDU;
          /// <summary>
          /// Null until InitializeEnvironment copies it from the record.
          /// </summary>
          private string m_Type;
         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.IXCPAssignedFrame

     /// <summary>
     /// Type : declaration of the method Type of class XCPAssignedFrameBase
     /// </summary>
     public virtual System.String Type
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_Type;
          }   }

       /// <summary>
     /// Item : declaration of the method Item of class XCPAssignedFrameBase
     /// </summary>
     public virtual IFlexRayFrameOrPDU Item
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_FlexRayFrameOrPDU.Get();
          }   }

     //---------------------------------------------------------------------------
     /// <summary>
     /// ResetAssignedFrame : declaration of the method ResetAssignedFrame of class XCPAssignedFrameBase
     /// </summary>
     //---------------------------------------------------------------------------
     public void ResetAssignedFrame()
     {
     }

     #endregion //NET public interfacefederates for Vector.COMdbLib.IXCPAssignedFrame

     #region VDB internal methods
     
     //---------------------------------------------------------------------------
     unsafe public XCPAssignedFrameBase()
     //---------------------------------------------------------------------------
     {
         m_pXCPAssignedFrame = (InternalStorage.FlexRay.XCPAssignedFrame*)0;
         m_FlexRayFrameOrPDU = new FlexRayFrameOrPDUWrapper();
      }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InitializeDataLink : stores the pool record of this object
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InitializeDataLink(InternalStorage.FlexRay.XCPAssignedFrame* dataStruct)
     {
         base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
         m_pXCPAssignedFrame = dataStruct;
     }

     public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
     {
         base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
         // Needs the record pointer from InitializeDataLink. The string is copied once, so Type
         // does not read the record again.
         m_Type = GetStringFromCString(m_pXCPAssignedFrame->Type);
         AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
     }

     // All NET objects exist: resolve the references and fill the sets.
     public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
     {
         // Item returns null until this has run.
         m_FlexRayFrameOrPDU.Init((IFlexRayFrameOrPDU)GetPoolObject(m_pXCPAssignedFrame->Item));
     }
     #endregion // VDB internal methods.

     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) disposes the embedded objects of this class
      /// when disposing equals true.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            if(disposing)
            {
                  m_FlexRayFrameOrPDU.Dispose();       
            }
        
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // XCPAssignedFrameBase
}


namespace NET
{   
   #region VXCPAssignedFrame
   
   /// <summary>
   /// class VXCPAssignedFrame : the NET implementation of a field in Vector.COMdbLib.IXCPAssignedFrame
   /// </summary>
   class VXCPAssignedFrame : XCPAssignedFrameBase, IXCPAssignedFrame
   {
       /// <summary>
       /// Constructor VXCPAssignedFrame
       /// </summary>
      public VXCPAssignedFrame() //constructor
      {
           
      }
      #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) forwards the dispose status to the base class implementation.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            // Forwards the flag unchanged, so this is the same as base.Dispose(disposing).
            if(disposing)
            {
                    // Call the base class implementation.
                     base.Dispose(true);
            }
            else
            {
         // Call the base class implementation.
         base.Dispose(false);
            }
     }

     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VXCPAssignedFrame
}


namespace NET
{   
   #region XCPDAQTimestampWrapper
   
   /// <summary>
   /// class XCPDAQTimestampWrapper : holds a reference to a Vector.COMdbLib.IXCPDAQTimestamp
   /// </summary>
   class XCPDAQTimestampWrapper : IDisposable
   {
          /// <summary>
          /// Same contract as FlexRayPDUWrapper: zero until Init has run.
          /// </summary>
          private int m_bInitialized;
          private Vector.COMdbLib.IXCPDAQTimestamp m_refIF;

       /// <summary>
       /// Constructor XCPDAQTimestampWrapper
       /// </summary>
      public XCPDAQTimestampWrapper() //constructor
      {     
         m_bInitialized = 0;
      }
      
     public void Init(Vector.COMdbLib.IXCPDAQTimestamp refIF)
     {
         ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
     }

     /// <summary>
     /// Returns null until Init has stored a reference.
     /// </summary>
     public Vector.COMdbLib.IXCPDAQTimestamp Get()
     {
         return m_refIF;
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// IsInitialized : declaration of the method IsInitialized of class XCPDAQTimestampWrapper
     /// </summary>
     /// <returns>value of the method</returns>
     //---------------------------------------------------------------------------

     public int IsInitialized()
     {         
         int result = 0;    
         System.Threading.Interlocked.Exchange(ref result, this.m_bInitialized);
         return result;         
         
     }
     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // XCPDAQTimestampWrapper
}


namespace NET
{   
   #region XCPDAQConfigurationBase
   /// <summary>
   /// class XCPDAQConfigurationBase : the NET implementation of a field in Vector.COMdbLib.IXCPDAQConfiguration
   /// </summary>
   class XCPDAQConfigurationBase : VCOMdbLibObjectImpl, IDisposable
   {
      
          #region private fields
          unsafe private InternalStorage.FlexRay.XCPDAQConfiguration* m_pXCPDAQConfiguration;
          private readonly XCPDAQTimestampWrapper m_XCPDAQTimestamp;
          /// <summary>
          /// Null until InitializeEnvironment copies it from the record.
          /// </summary>
          private string m_PIDType;
         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.IXCPDAQConfiguration

     /// <summary>
     /// PIDType : declaration of the method PIDType of class XCPDAQConfigurationBase
     /// </summary>
     public virtual System.String PIDType
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_PIDType;
          }   }

     /// <summary>
     /// DAQTimestamp : declaration of the method DAQTimestamp of class XCPDAQConfigurationBase
     /// </summary>
     public virtual IXCPDAQTimestamp DAQTimestamp
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_XCPDAQTimestamp.Get();
          }   }
     
     public virtual unsafe IOptionalPropertyResult GetTimeout( ref System.UInt32 valueOut)
     {
         unchecked
         {
            InternalStorage.FlexRay.XCPDAQConfiguration* pXCPDAQConfiguration = m_pXCPDAQConfiguration;
         // Bit 0x1 of m_GenerationFlags marks Timeout as present. When the bit is clear, valueOut
         // keeps its previous value.
         if( (pXCPDAQConfiguration->m_GenerationFlags & 0x00000001) != 0x00000001 )
         {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
         }
         else
         {
            valueOut = pXCPDAQConfiguration->Timeout;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
         }
      }
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// ResetConfiguration : declaration of the method ResetConfiguration of class XCPDAQConfigurationBase
     /// </summary>
     //---------------------------------------------------------------------------
     public void ResetConfiguration()
     {
     }

     #endregion //NET public interfacefederates for Vector.COMdbLib.IXCPDAQConfiguration

     #region VDB internal methods
     
     //---------------------------------------------------------------------------
     unsafe public XCPDAQConfigurationBase()
     //---------------------------------------------------------------------------
     {
         m_pXCPDAQConfiguration = (InternalStorage.FlexRay.XCPDAQConfiguration*)0;
         m_XCPDAQTimestamp = new XCPDAQTimestampWrapper();
      }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InitializeDataLink : stores the pool record of this object
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InitializeDataLink(InternalStorage.FlexRay.XCPDAQConfiguration* dataStruct)
     {
         base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
         m_pXCPDAQConfiguration = dataStruct;
     }

     public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
     {
         base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
         // Needs the record pointer from InitializeDataLink. The string is copied once here.
         m_PIDType = GetStringFromCString(m_pXCPDAQConfiguration->PIDType);
         AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
     }

     // All NET objects exist: resolve the references and fill the sets.
     public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
     {
         // DAQTimestamp returns null until this has run.
         m_XCPDAQTimestamp.Init((IXCPDAQTimestamp)GetPoolObject(m_pXCPDAQConfiguration->DAQTimestamp));
     }
     #endregion // VDB internal methods.

     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) disposes the embedded objects of this class
      /// when disposing equals true.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            if(disposing)
            {
                  m_XCPDAQTimestamp.Dispose();       
            }
        
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // XCPDAQConfigurationBase
}


namespace NET
{   
   #region VXCPDAQConfiguration
   
   /// <summary>
   /// class VXCPDAQConfiguration : the NET implementation of a field in Vector.COMdbLib.IXCPDAQConfiguration
   /// </summary>
   class VXCPDAQConfiguration : XCPDAQConfigurationBase, IXCPDAQConfiguration
   {
       /// <summary>
       /// Constructor VXCPDAQConfiguration
       /// </summary>
      public VXCPDAQConfiguration() //constructor
      {
           
      }
      #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) forwards the dispose status to the base class implementation.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
        
            // Forwards the flag unchanged, so this is the same as base.Dispose(disposing).
            if(disposing)
            {
                    // Call the base class implementation.
                     base.Dispose(true);
            }
            else
            {
         // Call the base class implementation.
         base.Dispose(false);
            }
     }

     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VXCPDAQConfiguration
}


namespace NET
{   
   #region XCPDAQTimestampBase
   
   /// <summary>
   /// class XCPDAQTimestampBase : the NET implementation of a field in Vector.COMdbLib.IXCPDAQTimestamp
   /// </summary>
   class XCPDAQTimestampBase : VCOMdbLibObjectImpl
   {
      
          #region private fields
          /// <summary>
          /// This base class does not implement IDisposable. VXCPDAQTimestamp adds it.
          /// </summary>
          unsafe private InternalStorage.FlexRay.XCPDAQTimestamp* m_pXCPDAQTimestamp;
          private string m_Operator;
         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.IXCPDAQTimestamp

     /// <summary>
     /// Operator : declaration of the method Operator of class XCPDAQTimestampBase
     /// </summary>
     public virtual System.String Operator
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_Operator;
          }   }
     
     public virtual unsafe IOptionalPropertyResult GetSize( ref System.UInt32 valueOut)
     {
         unchecked
         {
            InternalStorage.FlexRay.XCPDAQTimestamp* pXCPDAQTimestamp = m_pXCPDAQTimestamp;
         // Each optional value has its own presence bit in m_GenerationFlags: 0x1 for Size, 0x2
         // for Ticks, 0x4 for Unit. A cleared bit returns not available and leaves valueOut
         // unchanged.
         if( (pXCPDAQTimestamp->m_GenerationFlags & 0x00000001) != 0x00000001 )
         {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
         }
         else
         {
            valueOut = pXCPDAQTimestamp->Size;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
         }
      }
     }

     public virtual unsafe IOptionalPropertyResult GetTicks( ref System.UInt32 valueOut)
     {
         unchecked
         {
            InternalStorage.FlexRay.XCPDAQTimestamp* pXCPDAQTimestamp = m_pXCPDAQTimestamp;
         // Independent of the Size bit, so Ticks can be present without Size, and the reverse.
         if( (pXCPDAQTimestamp->m_GenerationFlags & 0x00000002) != 0x00000002 )
         {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
         }
         else
         {
            valueOut = pXCPDAQTimestamp->Ticks;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
         }
      }
     }

     public virtual unsafe IOptionalPropertyResult GetUnit( ref System.Double valueOut)
     {
         unchecked
         {
            InternalStorage.FlexRay.XCPDAQTimestamp* pXCPDAQTimestamp = m_pXCPDAQTimestamp;
         // Bit 0x4 gates Unit alone.
         if( (pXCPDAQTimestamp->m_GenerationFlags & 0x00000004) != 0x00000004 )
         {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
         }
         else
         {
            valueOut = pXCPDAQTimestamp->Unit;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
         }
      }
     }

     #endregion //NET public interfacefederates for Vector.COMdbLib.IXCPDAQTimestamp

     #region VDB internal methods
     
     //---------------------------------------------------------------------------
     unsafe public XCPDAQTimestampBase()
     //---------------------------------------------------------------------------
     {
         m_pXCPDAQTimestamp = (InternalStorage.FlexRay.XCPDAQTimestamp*)0;
      }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InitializeDataLink : stores the pool record of this object
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InitializeDataLink(InternalStorage.FlexRay.XCPDAQTimestamp* dataStruct)
     {
         base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
         m_pXCPDAQTimestamp = dataStruct;
     }

     public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
     {
         base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
         // No late initialization is registered. This type reads only values and a string from its
         // record, and resolves no references to other objects.
         m_Operator = GetStringFromCString(m_pXCPDAQTimestamp->Operator);
     }
     #endregion // VDB internal methods.
      
    }
   #endregion // XCPDAQTimestampBase
}


namespace NET
{   
   #region VXCPDAQTimestamp
   
   /// <summary>
   /// class VXCPDAQTimestamp : the NET implementation of a field in Vector.COMdbLib.IXCPDAQTimestamp
   /// </summary>
   class VXCPDAQTimestamp : XCPDAQTimestampBase, IXCPDAQTimestamp, IDisposable
   {
       /// <summary>
       /// Constructor VXCPDAQTimestamp
       /// </summary>
      public VXCPDAQTimestamp() //constructor
      {
           
      }
      #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VXCPDAQTimestamp
}


namespace NET
{   
   #region XCPLoggingConfigurationSetBase
   
   /// <summary>
   /// class XCPLoggingConfigurationSetBase : the NET implementation of a field in Vector.COMdbLib.IXCPLoggingConfigurationSet
   /// </summary>
   class XCPLoggingConfigurationSetBase : ObjectSetBase, System.Collections.IEnumerable, IDisposable
   {
      
          #region private fields
          /// <summary>
          /// Source for Count, both indexers, enumeration and every index built from it. It exists
          /// from construction, so Count is 0 before any fill.
          /// </summary>
          protected List<IXCPLoggingConfiguration> m_refObjects;
          
          /// <summary>
          /// Used as a set. Only the keys matter, and every value is 0.
          /// </summary>
          protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
          protected Dictionary<System.String, List<IXCPLoggingConfiguration>> m_refStringIndex1;
          protected Dictionary<System.String, List<IXCPLoggingConfiguration>> m_refStringIndex2;
          protected Dictionary<System.String, List<IXCPLoggingConfiguration>> m_refStringIndex3;
          protected Dictionary<System.String, List<IXCPLoggingConfiguration>> m_refStringIndex4;
          protected Dictionary<System.UInt32, List<IXCPLoggingConfiguration>> m_refNumberIndex1;
          protected Dictionary<System.UInt32, List<IXCPLoggingConfiguration>> m_refNumberIndex2;
          /// <summary>
          /// One object per unique key, built by BuildUniqueKeyIndex from the current list.
          /// </summary>
          protected Dictionary<System.UInt32, IXCPLoggingConfiguration> m_refUniqueKeyIndex;
          protected Dictionary<System.Int64, List<IXCPLoggingConfiguration>> m_refLargeNumberIndex1;
          
         /// <summary>
         /// Set to 1 only after FillFromPoolObjectRepList returns.
         /// </summary>
         protected int m_bInitialized;
          protected int m_bIsManuallyFilled;
          /// <summary>
          /// A read/write list counts as initialized even when it was never filled from the pool.
          /// </summary>
          protected int m_bIsReadWriteList;
          protected int m_bInitializationInProgress;
          
          /// <summary>
          /// Each index has its own flag, set only after the matching dictionary has been assigned.
          /// </summary>
          protected int m_bObjectIndexInitialized;
          protected int m_bStringIndex1Initialized;
          protected int m_bStringIndex2Initialized;
          protected int m_bStringIndex3Initialized;
          protected int m_bStringIndex4Initialized;
          protected int m_bNumberIndex1Initialized;
          protected int m_bNumberIndex2Initialized;
          protected int m_bUniqueKeyIndexInitialized;
          protected int m_bLargeNumberIndex1Initialized;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex1Ascending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex1Descending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex2Ascending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex2Descending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex3Ascending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex3Descending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex4Ascending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByStringIndex4Descending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByNumberIndex1Ascending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByNumberIndex1Descending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByNumberIndex2Ascending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByNumberIndex2Descending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByLargeNumberIndex1Ascending;
         protected IXCPLoggingConfigurationSet m_refContainerSortedByLargeNumberIndex1Descending;
         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.IXCPLoggingConfigurationSet
     public virtual UInt32 Count
     { 
          get
          {
                unchecked
                {
                   return (uint)this.m_refObjects.Count;
                }
             } 
     }

     [IndexerName("ObjectAt")]
     public virtual ICOMdbLibObject this[UInt32 index] 
      { 
            get
            {
                unchecked
                {
                   // Out-of-range indices return null instead of throwing. The index is unsigned,
                   // so it needs no negative check.
                   if( (uint)(index) >= (uint)this.m_refObjects.Count )
                      return null;       
                   return (ICOMdbLibObject)this.m_refObjects[(int)index];
                }
             } 
     }
     
     /// <summary>
     /// ContainsObject : declaration of the method  ContainsObject of class XCPLoggingConfigurationSetBase
     /// </summary>
     /// <returns>value of the method</returns>
     [return: MarshalAs(UnmanagedType.U1)]
     public virtual System.Boolean ContainsObject( ICOMdbLibObject @object)
     //---------------------------------------------------------------------------
     { 
         return this.InternalContainsObject(@object);
     }

     /// <summary>
     /// GetObjectByUniqueKey : declaration of the method GetObjectByUniqueKey of class XCPLoggingConfigurationSetBase
     /// </summary>
     /// <returns>value of the method</returns>
     public virtual ICOMdbLibObject GetObjectByUniqueKey( System.UInt32 uniqueKey)
     //---------------------------------------------------------------------------
     { 
         return this.InternalGetObjectByUniqueKeyIndex(uniqueKey);
     }
     
     //---------------------------------------------------------------------------
     public virtual System.Collections.Generic.IEnumerator<IXCPLoggingConfiguration> GetEnumerator()
     //---------------------------------------------------------------------------
     {
        // Each call returns a new enumerator over the list itself, not a copy. A List enumerator
        // throws if the list changes during enumeration.
        return (System.Collections.Generic.IEnumerator<IXCPLoggingConfiguration>)this.m_refObjects.GetEnumerator();
     }

     //---------------------------------------------------------------------------
     public virtual System.Collections.IEnumerator GetEnumeratorBase()
     //---------------------------------------------------------------------------
     {
         return (System.Collections.IEnumerator)this.m_refObjects.GetEnumerator();
      }
     
     //---------------------------------------------------------------------------
     System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
     //---------------------------------------------------------------------------
     {
            // The non-generic path goes through GetEnumeratorBase, so overriding that one method
            // changes both.
            return this.GetEnumeratorBase();
     }
   #endregion //NET public interfacefederates for Vector.COMdbLib.IXCPLoggingConfigurationSet

     //---------------------------------------------------------------------------
     protected XCPLoggingConfigurationSetBase()
     //---------------------------------------------------------------------------
     {
            m_bInitialized = 0;
          m_bIsManuallyFilled = 0;
          m_bIsReadWriteList = 0;
          m_bInitializationInProgress = 0;
          
         m_bObjectIndexInitialized = 0;
          m_bStringIndex1Initialized = 0;
          m_bStringIndex2Initialized = 0;
          m_bStringIndex3Initialized = 0;
          m_bStringIndex4Initialized = 0;
          m_bNumberIndex1Initialized = 0;
          m_bNumberIndex2Initialized = 0;
          m_bUniqueKeyIndexInitialized = 0;
          m_bLargeNumberIndex1Initialized = 0;
        
          // The only collection created up front. The index dictionaries stay null until their
          // Build method runs.
          this.m_refObjects = new System.Collections.Generic.List<IXCPLoggingConfiguration>();
      }

     #region VDB internal methods
     
         
     //---------------------------------------------------------------------------
     [return: MarshalAs(UnmanagedType.U1)]
     protected bool IsInitialized()
     //---------------------------------------------------------------------------
     {
         bool bResult;
            // Reports true when the set was filled from the pool or flagged as a read/write list.
            if( ( this.m_bInitialized == 0 ) && ( this.m_bIsReadWriteList == 0 ) )
            {
               bResult = false;
          }
          else
          {
                 bResult = true;
          }

       return bResult;
   }

     // Full fill: the NET objects of a PoolObjectRepList of a record.
     internal unsafe void InitializeFromPoolObjectRepList(DataManagement.IBusinessObjectLookupNET* boLookup, InternalStorage.PoolObject* record, InternalStorage.PoolObjectRepList* list)
     {
         // Appends to the existing list. The flag is set only after the fill completes, so a fill
         // that throws leaves the set reported as uninitialized unless it is read/write.
         FillFromPoolObjectRepList(this.m_refObjects, boLookup, record, list);
         this.m_bInitialized = 1;
     }
    
     //---------------------------------------------------------------------------
     protected void BuildObjectIndex()
     //---------------------------------------------------------------------------
     {
         Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
         
         System.Collections.Generic.IEnumerator<IXCPLoggingConfiguration> enumerator = this.m_refObjects.GetEnumerator();
          // An empty list gives an empty index. The loop body runs only after a first successful
          // MoveNext.
          if( enumerator.MoveNext() == true)
          {
            do
            {
             // Duplicate objects collapse into one entry without an exception.
             objectIndex[(ICOMdbLibObject)enumerator.Current] = 0 ;
          }
            while( enumerator.MoveNext() == true );
           }
           
         this.m_refObjectIndex = objectIndex;
         // Interlocked.Exchange is a full fence, so a reader that sees the flag as 1 also sees the
         // assigned dictionary.
         System.Threading.Interlocked.Exchange(ref this.m_bObjectIndexInitialized, 1);
     }
      
     //---------------------------------------------------------------------------
     protected void BuildUniqueKeyIndex()
     //---------------------------------------------------------------------------
     {
         Dictionary<System.UInt32, IXCPLoggingConfiguration> uniqueKeyIndex = new Dictionary<System.UInt32, IXCPLoggingConfiguration>();
         
         System.Collections.Generic.IEnumerator<IXCPLoggingConfiguration> enumerator = this.m_refObjects.GetEnumerator();
          if( enumerator.MoveNext() == true)
          {
            do
            {
             // Duplicate unique keys do not throw. The later object in list order replaces the
             // earlier one.
             uniqueKeyIndex[enumerator.Current.UniqueKey] = enumerator.Current;
          }
            while( enumerator.MoveNext() == true );
           }
           
         this.m_refUniqueKeyIndex = uniqueKeyIndex;
         // The flag is set after the assignment for the same visibility reason as in
         // BuildObjectIndex.
         System.Threading.Interlocked.Exchange(ref this.m_bUniqueKeyIndexInitialized, 1);
     }
     #endregion // VDB internal methods.
     #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // XCPLoggingConfigurationSetBase
}


namespace NET
{   
   #region VXCPLoggingConfigurationSet
   
   /// <summary>
   /// class VXCPLoggingConfigurationSet : the NET implementation of a field in Vector.COMdbLib.IXCPLoggingConfigurationSet
   /// </summary>
   class VXCPLoggingConfigurationSet : XCPLoggingConfigurationSetBase, IXCPLoggingConfigurationSet
   {
       /// <summary>
       /// Constructor VXCPLoggingConfigurationSet
       /// </summary>
      public VXCPLoggingConfigurationSet() //constructor
      {
           
      }

     #region NET public interfacefederates for Vector.COMdbLib.IXCPLoggingConfigurationSet
     
         /// <summary>
     /// Item : implementation of the subscript operator at
     /// </summary>
     //---------------------------------------------------------------------------
     [System.Runtime.CompilerServices.SpecialName]
     public virtual IXCPLoggingConfiguration get_Item(System.UInt32 index)
     //---------------------------------------------------------------------------
     {
         // Same lookup as the indexer below, so both give the same result for the same index.
         return this.InternalGetObject((int)index);
     }
     [IndexerName("XCPLoggingConfiguration")]
     public virtual IXCPLoggingConfiguration this[UInt32 index] 
      { 
            get
            {
                unchecked
                {
                   // Inside unchecked, indices above Int32.MaxValue turn negative in the cast
                   // before they reach InternalGetObject.
                   return this.InternalGetObject((int)index);
                }
             } 
     }
     #endregion //NET public interfacefederates for Vector.COMdbLib.IXCPLoggingConfigurationSet
   }
   #endregion // VXCPLoggingConfigurationSet
}
namespace NET
{   
   #region XCPECUExtensionBase
   /// <summary>
   /// class XCPECUExtensionBase : the NET implementation of a field in Vector.COMdbLib.IXCPECUExtension
   /// </summary>
   class XCPECUExtensionBase : VCOMdbLibObjectImpl
   {
      
          #region private fields
          unsafe private InternalStorage.FlexRay.XCPECUExtension* m_pXCPECUExtension;
          /// <summary>
          /// Null until late initialization creates and fills the set.
          /// </summary>
          private IXCPLoggingConfigurationSet m_LoggingConfigurations;
         #endregion // private fields

     #region NET public interfacefederates for Vector.COMdbLib.IXCPECUExtension

     /// <summary>
     /// LoggingConfigurations : declaration of the method LoggingConfigurations of class XCPECUExtensionBase
     /// </summary>
     public virtual IXCPLoggingConfigurationSet LoggingConfigurations
     //---------------------------------------------------------------------------
     { 
          get
          {
              return  m_LoggingConfigurations;
          }   }

     #endregion //NET public interfacefederates for Vector.COMdbLib.IXCPECUExtension

     #region VDB internal methods
     
     //---------------------------------------------------------------------------
     unsafe public XCPECUExtensionBase()
     //---------------------------------------------------------------------------
     {
         m_pXCPECUExtension = (InternalStorage.FlexRay.XCPECUExtension*)0;
      }

     //---------------------------------------------------------------------------
     /// <summary>
     /// InitializeDataLink : stores the pool record of this object
     /// </summary>
     //---------------------------------------------------------------------------
     public unsafe void InitializeDataLink(InternalStorage.FlexRay.XCPECUExtension* dataStruct)
     {
         base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
         // Must be set before late initialization, which takes the address of the record's
         // LoggingConfigurations list.
         m_pXCPECUExtension = dataStruct;
     }

     public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
     {
         base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
         AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
     }

     // All NET objects exist: resolve the references and fill the sets.
     public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
     {
         VXCPLoggingConfigurationSet loggingConfigurations = new VXCPLoggingConfigurationSet();
         // The set is filled completely before it is stored, so LoggingConfigurations returns
         // either null or the full set.
         loggingConfigurations.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pXCPECUExtension->LoggingConfigurations);
         m_LoggingConfigurations = loggingConfigurations;
     }
     #endregion // VDB internal methods.
      
    }
   #endregion // XCPECUExtensionBase
}


namespace NET
{   
   #region VXCPECUExtension
   
   /// <summary>
   /// class VXCPECUExtension : the NET implementation of a field in Vector.COMdbLib.IXCPECUExtension
   /// </summary>
   class VXCPECUExtension : XCPECUExtensionBase, IXCPECUExtension, IDisposable
   {
       /// <summary>
       /// Constructor VXCPECUExtension
       /// </summary>
      public VXCPECUExtension() //constructor
      {
           
      }
      #region NET standard Interface IDisposable - implementation

      /// <summary>
      /// Dispose(bool disposing) : this class holds no resources of its own.
      /// </summary>
      /// <param name='disposing'>dispose status</param>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
     {
     }

     /// <summary>
     /// Dispose implements NET standard IDispose interface
     /// </summary>
     public void Dispose() 
     {
            // Dispose(true) is called by Dispose()
        // => Managed and unmanaged resources can be disposed in Dispose(bool disposing)
        // The object user should call this method when the object is no longer required. 
        this.Dispose( true);
     
        // Suppress the finalization for this instance that it won't get called again.
        GC.SuppressFinalize(this);

     }
     #endregion //NET standard interface IDisposable - implementation
   }
   #endregion // VXCPECUExtension
}
