/*
 * JSON shape of the lane's light pole for remote management. It holds a list of bulbs, each with a
 * color and a state of on or blinking. StringEnumConverter writes both enums as names rather than
 * numbers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.RemoteManagement.Entities
{
    public class LightPole
    {
        public List<Bulb> Bulbs { get; set; }

        public class Bulb
        {
            [JsonConverter(typeof(StringEnumConverter))]
            public BeamColor Color { get; }

            [JsonConverter(typeof(StringEnumConverter))]
            public BulbState State { get; }

            public Bulb(BeamColor color, BulbState state)
            {
                Color = color;
                State = state;
            }

            public enum BulbState
            {
                On,
                Blinking
            }
        }
    }
}
