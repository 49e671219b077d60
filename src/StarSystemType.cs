/*
 * Bundles a star system's fixed data: its StarSystem, name, offset, description, sector number and
 * mission map. The constructor sets all six, and every property stays publicly settable
 * afterwards.
 */
namespace NextWar
{
    public class StarSystemType
    {
        public StarSystem System
        { get; set; }

        public string Name
        { get; set; }

        public Microsoft.Xna.Framework.Vector2 Offset
        { get; set; }

        public string Description
        { get; set; }

        public int Sector
        { get; set; }

        public MapType Map
        { get; set; }

        /// <summary>
        /// Copies each argument unchanged; nothing is checked, so null names or maps pass straight
        /// through.
        /// </summary>
        public StarSystemType(StarSystem system, string name, Microsoft.Xna.Framework.Vector2 offset, string description,
            int sector, MapType map)
        {
            this.System = system;
            this.Name = name;
            this.Offset = offset;
            this.Description = description;
            this.Sector = sector;
            this.Map = map;
        }
    }
}
