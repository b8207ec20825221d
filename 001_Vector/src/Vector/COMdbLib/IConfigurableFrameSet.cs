/*
 * Typed collection of configurable LIN frames; its uint indexer is named ConfigurableFrame.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface IConfigurableFrameSet : ICOMdbLibObjectSet, IEnumerable<IConfigurableFrame>
  {
    [System.Runtime.CompilerServices.IndexerName("ConfigurableFrame")]
    IConfigurableFrame this[uint index] { get; }
  }
}
