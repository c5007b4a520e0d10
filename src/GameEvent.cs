//游戏事件基类
public class GameEvent
{
    //事件类型
    public GameEventType EventType{get;set;} 

    //延迟时间
    protected float delayTime = 0.1f;
    public GameEvent()
    {
        delayTime = 0.1f;
        IsDone = false;
    }
    public GameEvent(float time)
    {
        delayTime = time;
        IsDone = false;
    }

    //停止事件
    public virtual void Stop()
    {
        IsDone = true;
    }

    //事件结束
	public bool IsDone
    { 
        get; protected set; 
    }

    //事件检测
    public virtual bool Step(float dt)
    {
        // Counts the delay down on each step. Because nothing here resets delayTime, Run is called
        // on every later Step until a subclass sets IsDone or raises delayTime again.
        delayTime -= dt;
        if(delayTime <= 0.0001f)
        {
            return Run();
        }

        return false;
    }
    //运行事件
    public virtual bool Run()
    {
        // The base Run does nothing and reports false.
        return false;
    }

}
