using Vector.COMdbLib;
using System;
using System.Runtime.InteropServices;

namespace NET
{   
   #region MappedSignalWrapper
   
   /// <summary>
   /// class MappedSignalWrapper : holds a reference to a Vector.COMdbLib.IMappedSignal
   /// </summary>
   class MappedSignalWrapper : IDisposable
   {
          private int m_bInitialized;
          private Vector.COMdbLib.IMappedSignal m_refIF;

       /// <summary>
       /// Constructor MappedSignalWrapper
       /// </summary>
      public MappedSignalWrapper() //constructor
      {     
         m_bInitialized = 0;
      }
      
     public void Init(Vector.COMdbLib.IMappedSignal refIF)
     {
         ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
     }

     public Vector.COMdbLib.IMappedSignal Get()
     {
         return m_refIF;
     }

     //---------------------------------------------------------------------------
     /// <summary>
     /// IsInitialized : declaration of the method IsInitialized of class MappedSignalWrapper
     /// </summary>
     /// <returns>value of the method</returns>
     //---------------------------------------------------------------------------

     public int IsInitialized()
     {         
         int nRes0 = 0;    
         System.Threading.Interlocked.Exchange(ref nRes0, this.m_bInitialized);
         return nRes0;         
         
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
   #endregion // MappedSignalWrapper
}
