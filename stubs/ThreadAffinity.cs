// Stand-in for the Xbox 360's Thread.SetProcessorAffinity: a desktop OS schedules threads itself,
// so it does nothing.
using System.Threading;

namespace NextWar
{
    public static class ThreadAffinity
    {
        public static void SetProcessorAffinity(this Thread thread, params int[] processors)
        {
        }
    }
}
