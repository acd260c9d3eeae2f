namespace RenvaRex.Core.Models.Common
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using RenvaRex.Core.Models.Text;

    /// <summary>
    /// Where something is: coordinates, the administrative areas around them and the body of water.
    /// Ids are kept as strings.
    /// </summary>
    public class LocationInfo
    {
        public enum CountryFormat
        {
            /// <summary>
            /// The country is shown as its flag; without a two-letter code its name is used.
            /// </summary>
            Flag = 1,
        }

        public enum StateFormat
        {
            FullName = 1,
            Abbreviation = 2,
        }

        public class CountryInfo
        {
            public string Id { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Two-letter ISO code, used for the flag.
            /// </summary>
            public string Abbreviation { get; set; }
        }

        public class StateInfo
        {
            public string Id { get; set; }

            public string Name { get; set; }

            public string Abbreviation { get; set; }
        }

        public class AreaInfo
        {
            public string Id { get; set; }

            public string Name { get; set; }
        }

        public class BodyOfWaterInfo
        {
            public string Id { get; set; }

            public AttributedText Name { get; set; }

            public Coordinate Coordinates { get; set; }
        }

        public LocationInfo()
        {
        }

        public LocationInfo(Coordinate coordinates)
        {
            Coordinates = coordinates;
        }

        public Coordinate Coordinates { get; set; }

        public CountryInfo Country { get; set; }

        public StateInfo State { get; set; }

        public AreaInfo Area { get; set; }

        public BodyOfWaterInfo BodyOfWater { get; set; }

        /// <summary>
        /// Copies the coordinates and every locality part, so edits to the copy leave this one alone.
        /// </summary>
        public LocationInfo Clone() => new LocationInfo
        {
            Coordinates = Coordinates == null ? null : new Coordinate(Coordinates.Latitude, Coordinates.Longitude),
            Country = Country == null ? null : new CountryInfo { Id = Country.Id, Name = Country.Name, Abbreviation = Country.Abbreviation },
            State = State == null ? null : new StateInfo { Id = State.Id, Name = State.Name, Abbreviation = State.Abbreviation },
            Area = Area == null ? null : new AreaInfo { Id = Area.Id, Name = Area.Name },
            BodyOfWater = BodyOfWater == null ? null : new BodyOfWaterInfo
            {
                Id = BodyOfWater.Id,
                Name = BodyOfWater.Name,
                Coordinates = BodyOfWater.Coordinates == null ? null : new Coordinate(BodyOfWater.Coordinates.Latitude, BodyOfWater.Coordinates.Longitude),
            },
        };

        /// <summary>
        /// "45.12345, -93.12345", or null without coordinates.
        /// </summary>
        public string GetCoordinatesAsString()
            => Coordinates == null
                ? null
                : string.Format(CultureInfo.InvariantCulture, "{0:0.#####}, {1:0.#####}", Coordinates.Latitude, Coordinates.Longitude);

        /// <summary>
        /// "State, Country"; with addSubLocales the area comes first ("Area, State, Country"), on its
        /// own line when breakLines is set. Missing parts are skipped; nothing known gives "".
        /// </summary>
        public string ToString(CountryFormat countryFormat, StateFormat stateFormat, bool addSubLocales = false, bool breakLines = false)
        {
            var state = stateFormat == StateFormat.Abbreviation && !string.IsNullOrWhiteSpace(State?.Abbreviation)
                ? State.Abbreviation
                : State?.Name;
            var country = countryFormat == CountryFormat.Flag ? ToFlag(Country?.Abbreviation) ?? Country?.Name : Country?.Name;

            var main = string.Join(", ", new[] { state, country }.Where(p => !string.IsNullOrWhiteSpace(p)));
            var area = addSubLocales ? Area?.Name : null;

            if (string.IsNullOrWhiteSpace(area))
                return main;
            if (string.IsNullOrEmpty(main))
                return area;

            return area + (breakLines ? "\n" : ", ") + main;
        }

        private static string ToFlag(string isoCode)
        {
            if (isoCode == null || isoCode.Length != 2 || !isoCode.All(char.IsLetter))
                return null;

            // Each letter maps to its regional indicator symbol; two of them draw the flag.
            return string.Concat(isoCode.ToUpperInvariant().Select(c => char.ConvertFromUtf32(0x1F1E6 + (c - 'A'))));
        }
    }
}
