/*
 * Pairs a caption string with a binding memory object, and ToString returns only the caption.
 */
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Monitor
{
 public class BindingCustom
 {
  public IBindingMemoryObject BindingMemoryObject;
  
  /// <summary>
  /// Set once by the constructor, so a null caption makes ToString return null.
  /// </summary>
  private string Text;

  public BindingCustom(string text,IBindingMemoryObject memoryObjectBinding)
  {
   BindingMemoryObject = memoryObjectBinding;
   Text = text;
  }

  public override string ToString()
  {
   return Text;
  }     
 }
}
