namespace SelfCheckout.Engine.AttendantNotification { public class BeamPatternChange { public SelfCheckout.Engine.AttendantNotification.Patterns.BeamPatternDescription NewPattern { get; set; } } }
