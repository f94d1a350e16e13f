/*
 * Carries no message or data; GroupBtnLC.OnError turns it into the not-enough-points status text.
 */
using System;

public class NotEnoughCoinsException : Exception
{
    public NotEnoughCoinsException()
    {

    }
}
