/*
 * A vehicle whose parts are a list shared with its builder; VehicleFactory adds each component as
 * it spawns. Every query scans that list at call time, so results depend on what has been added so
 * far. OnStartSpawn clears the ready flag, and OnFinishSpawn sets it after forwarding the call to
 * each component.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// A vehicle assembled from its spawned components; it is its own main vehicle.
    /// </summary>
    public class ConfigurableVehicle : IConfigurableVehicle, IVehicle
    {
        private readonly List<VehicleComponent> _components;
        private bool _spawned;

        public ConfigurableVehicle(List<VehicleComponent> components)
        {
            // Keeps the caller's list by reference, so components the builder adds later are seen.
            _components = components;
        }

        public IConfigurableVehicle MainVehicle => this;

        /// <summary>
        /// The first component of that kind in list order, or null when there is none.
        /// </summary>
        public VehiclePhysics Physics => _components.OfType<VehiclePhysics>().FirstOrDefault();

        public VehicleGraphics Graphics => _components.OfType<VehicleGraphics>().FirstOrDefault();

        /// <summary>
        /// The first piece of that type among the components, in spawn order.
        /// </summary>
        public VehiclePiece GetVehiclePiece(VehicleComponent.PieceType pieceType) =>
            _components.SelectMany(component => component.Pieces).FirstOrDefault(piece => piece.Type == pieceType);

        public bool IsReady() => _spawned;

        public T GetInteriorComponent<T>() where T : class =>
            _components.Select(component => component.GetVehicleComponent<T>()).FirstOrDefault(found => found != null);

        public bool HasInteriorComponent<T>() where T : class => GetInteriorComponent<T>() != null;

        public bool TryGetInteriorComponent<T>(out T component) where T : class
        {
            component = GetInteriorComponent<T>();
            return component != null;
        }

        public void OnStartSpawn()
        {
            _spawned = false;
            // Only components already in the list receive this; VehicleFactory calls it while the
            // list is still empty.
            _components.ForEach(component => component.OnStartSpawn());
        }

        public void OnFinishSpawn()
        {
            _components.ForEach(component => component.OnFinishSpawn());
            // The flag is set only after every component has handled the call, so IsReady is false
            // while they run.
            _spawned = true;
        }
    }
}
