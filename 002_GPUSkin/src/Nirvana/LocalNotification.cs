/*
 * Local (device-scheduled) notifications. The calendar units name how often a notification
 * repeats; the values are the platform's unit codes.
 */
namespace Nirvana
{
    public static class LocalNotification
    {
        public enum CalendarUnit
        {
            Era = 0,
            Day = 3,
            Hour = 4,
            Week = 7,
        }
    }
}
