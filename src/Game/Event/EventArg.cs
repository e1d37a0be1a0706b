namespace Game.Event
{
    /// <summary>
    /// The values sent with an event, read by index.
    /// </summary>
    public class EventArg
    {
        private readonly object[] args;

        public EventArg(params object[] args)
        {
            this.args = args;
        }

        public object this[int index]
        {
            get
            {
                return args[index];
            }
        }
    }
}
