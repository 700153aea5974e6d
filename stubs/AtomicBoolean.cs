// Stand-in for the common library's AtomicBoolean (outside code no registry serves).
using System.Threading;

namespace allalor.common.atomic
{
  public class AtomicBoolean
  {
    private int m_value;

    public AtomicBoolean(bool value)
    {
      m_value = value ? 1 : 0;
    }

    public bool CompareAndSet(bool expected, bool update)
    {
      int expectedValue = expected ? 1 : 0;
      return Interlocked.CompareExchange(ref m_value, update ? 1 : 0, expectedValue) == expectedValue;
    }
  }
}
