/*
 * Status of a queued item; an unset status is Waiting, value zero.
 */
namespace CalviNor
{
    public enum QueueStatus
    {
        Waiting,
        Executing,
        Completed
    }
}
