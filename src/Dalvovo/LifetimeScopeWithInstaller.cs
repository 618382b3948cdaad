using System.Collections.Generic;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Dalvovo
{
    /// <summary>
    /// Scope whose registrations come from the installers assigned in the Inspector, in list order.
    /// </summary>
    public class LifetimeScopeWithInstaller : LifetimeScope
    {
        [SerializeField]
        private List<SimInstaller> installers = new List<SimInstaller>();

        protected override void Configure(IContainerBuilder builder)
        {
            foreach (var installer in installers)
            {
                Parent?.Container.Inject(installer);
                installer.Install(builder);
            }
        }
    }
}
