namespace Entities
{
    /// <summary>A rater's settings; RalsaTia keeps the ticked states and lines as "A, B".</summary>
    public partial class RaterSetting
    {
        public string Name { get; set; }
        public string RalsaTiaRatingStates { get; set; }
        public string RalsaTiaLOBs { get; set; }
    }
}
