/*
 * Thin subclass of DataAccess.VehicleUse that adds only a parameterless constructor.
 */
namespace Model
{
    public class VehicleUse : DataAccess.VehicleUse
    {
        public VehicleUse() {}
    }
}
