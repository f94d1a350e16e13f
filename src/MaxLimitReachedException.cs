/*
 * Carries no message or data; GroupBtnLC.OnError turns it into the max-limit status text.
 */
using System;


public class MaxLimitReachedException : Exception
{
    public MaxLimitReachedException()
    {

    }
}
