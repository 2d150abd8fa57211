/*
 * Pairs a still's media pool index with the name shown for it in lists.
 */
namespace ATEM_presentation.Model
{
    public class Still
    {
        public string Name { get; set; }
        public uint Id { get; set; }

        public Still() { }

        public Still(uint ID, string name)
        {
            Id = ID;
            Name = name;
        }
    }
}
