using System;

/// <summary>
/// Names a message class's command kind and param, which MySerializer writes in front of its body.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class CmdAttribute : Attribute
{
    public CMDType Cmd;
    public int Param;

    public CmdAttribute(CMDType cmd, int param)
    {
        Cmd = cmd;
        Param = param;
    }
}
