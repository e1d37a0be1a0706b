using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// A robot action: each servo id's angle, reached over sportTime milliseconds.
    /// </summary>
    public class Action
    {
        public readonly Dictionary<byte, short> rotas = new Dictionary<byte, short>();
        public int sportTime;
    }
}
