/*
 * Declares an event class that holds no data and defines no behavior.
 */
namespace Cysano.Events.EventModel
{
    public class SmsEvent
    {
        public SmsEvent()
        {
            
        }
    }
}
