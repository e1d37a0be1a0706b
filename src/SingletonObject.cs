/// <summary>
/// One lazily created instance per type; OnInit runs once when it is created.
/// </summary>
public class SingletonObject<T> where T : SingletonObject<T>, new()
{
    private static T inst;

    public static T Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new T();
                inst.OnInit();
            }
            return inst;
        }
    }

    public static T GetInst()
    {
        return Inst;
    }

    public virtual void CleanUp()
    {
    }

    protected virtual void OnInit()
    {
    }
}
