// Stand-in for the common library's Log (outside code no registry serves).
using System;

namespace allalor.common.log
{
  public static class Log
  {
    public static void Info(string format, params object[] args)
    {
      Console.WriteLine(format, args);
    }

    public static void Error(string format, params object[] args)
    {
      Console.Error.WriteLine(format, args);
    }
  }
}
