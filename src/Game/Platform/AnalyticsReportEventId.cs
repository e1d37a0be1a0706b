/*
 * Holds the analytics event identifier strings for home screen clicks on the beginner, advanced,
 * my-model and upgrade-info buttons.
 */
namespace Game.Platform
{
    public static class AnalyticsReportEventId
    {
        public static readonly string HomeClickBeginner = "click_beginner_level_event";
        public static readonly string HomeClickAdvanced = "click_advanced_level_event";
        public static readonly string HomeClickMyModel = "click_my_model_event";
        public static readonly string HomeClickUpgrade = "click_upgrade_info_btn_event";
    }
}
