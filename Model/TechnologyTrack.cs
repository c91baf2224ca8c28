/*
 * Wraps the data-access technology track: the constructor keeps a reference to the base TechPacks
 * array and exposes it read-only, and Calculate_TechMatrix forwards to the base calculation.
 */
namespace Model
{
    public class TechnologyTrack : DataAccess.TechnologyTrack
    {
        /// <summary>
        /// Not used.
        /// </summary>
        private const int MAXPAK = 50;
        private double[,,] _TechPacks;

        /// <summary>
        /// Constructor for TechnologyTrack object.
        /// </summary>
        public TechnologyTrack()
            : base()
        {
            _TechPacks = base.TechPacks;
        }

        public double[,,] TechPacks
        {
            get { return _TechPacks; }
        }

        public void Calculate_TechMatrix()
        {
            base.Calculate_TechMatrix();
        }
    }
}
