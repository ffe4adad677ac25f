using System;

/// Max Limit Reached Exception to check max bet limit on any game area..
public class MaxLimitReachedException : Exception
{
    public MaxLimitReachedException()
    {
    }
}
