/*
 * Base for cell data: a placeholder name plus empty settlement and update hooks that subclasses
 * override.
 */
using UnityEngine;

public class CellDataInfo
{
    public CellDataInfo()
    {
    }

    public virtual string GetName()
    {
        return "XXX";
    }

    public virtual void DailySettlement()
    {

    }

    public virtual void UpdateEvent(float dt)
    {

    }
}
