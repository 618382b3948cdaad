/*
 * NodeCanvas action that, in Standalone mode, copies the configured simulation type into a
 * blackboard string and sends it to the owning graph as an event named after that parameter. It
 * finishes after a single update. Its dependencies come from the injected Resolve method, which
 * FSMDependencyInjector calls before the graph runs.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Dalvovo;

public class SimulationTypeTask : ActionTask<GraphOwner>
{
	[RequiredField]
	public BBParameter<string> simulationEvent;
	
	private ConfigurationManager _configurationManager;
	private ISessionManager _sessionManager;
	
	[VContainer.Inject]
	private void Resolve(ConfigurationManager configurationManager, ISessionManager sessionManager)
	{
		_configurationManager = configurationManager;
		_sessionManager = sessionManager;
	}
	
	protected override string info
	{
		get
		{
			return string.Format("Event [{0}] ({1})", this.simulationEvent, this.simulationEvent.value);
		}
	}

	protected override void OnUpdate()
	{
		if (_sessionManager.Mode == Mode.Standalone)
		{
			simulationEvent.SetValue(_configurationManager.Info.SimulationInfoType);
			this.agent.SendEvent<string>(simulationEvent.name, simulationEvent.value, this);
		}
		
		// EndAction runs regardless of mode, so in other modes the task finishes without sending
		// anything.
		EndAction();
	}

	protected override void OnStop()
	{
		
	}
}
