/*
 * Lifetime scope that lets its container configuration run only once; a repeated Configure call
 * logs a message and registers nothing.
 */
using Dalvovo;
using UnityEngine;
using VContainer;

public class SimulationLifetimeScope : LifetimeScopeWithInstaller
{
    private bool _initialized;

    protected override void Configure(IContainerBuilder builder)
	{
        if (_initialized)
        {
            Debug.Log("SimulationLifetimeScope.Configure estoy intentando volver a inicializarme");
            return;
        }

		_initialized = true;

		base.Configure(builder);
	}
}
