/*
 * Loads the icon sprite for each given community as a single task. DoExecute gives each community
 * its icon resource right away and queues a load task for the same asset in a sequence, each with
 * weight 1. The sequence then runs as a child task, and its completion completes this task.
 * Interrupt and disposal are passed on to that sequence.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Settings {
	public class LoadCommunityIconsTask : TaskBase<object> {
		//===== IResourceController
		private Resource.IResourceController _resourceController;
		//=====

		private Model.Community.ICommunity[] _communities;
		private UnityCoreLib.Task.ITaskSequence<object> _sequence;

		public LoadCommunityIconsTask(Resource.IResourceController resourceController,
			Model.Community.ICommunity[] communities) {
			if (resourceController == null) {
				throw new ArgumentNullException("resourceController");
			}

			// An empty array is refused as well as null, so the sequence always gets at least one
			// load task.
			if (communities == null || communities.Length == 0) {
				throw new UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("communities", communities);
			}

			_resourceController = resourceController;
			_communities = communities;
		}

		#region overrides
		protected override string errorDomain {
			get {
				return SettingsErrorCode.domain;
			}
		}

		protected override LogSection defaultLogSection {
			get {
				return LogSection.Settings;
			}
		}

		protected override void DoExecute() {
			_sequence = new UnityCoreLib.Task.TaskSequence();
			var count = _communities.Length;
			for (int i = 0, l = count; i < l; i += 1) {
				var community = _communities[i];
				var asset = Model.Resources.Asset.Icon(Model.Resources.IconAssetType.Community, community.communityId);
				// The resource handle is assigned before its load task runs, so the community
				// holds it while the sequence is still loading.
				community.iconRes = _resourceController.GetResource<Component.Manager.ISprite>(asset);
				_sequence.Add(_resourceController.CreateLoadResource<Component.Manager.ISprite>(asset), 1f);
			}

			ExecuteChildTaskAndComplete(_sequence);
		}

		protected override void DoInterrupt() {
			// Only an executing sequence is interrupted. Before DoExecute the sequence is null,
			// and a sequence that has finished is left alone.
			if (_sequence != null && _sequence.isExecuting) {
				_sequence.Interrupt();
			}
		}
		#endregion

		protected override void DoManagedDispose() {
			_resourceController = null;
			_communities = null;
			((IDisposable)_sequence)?.Dispose();
			_sequence = null;
		}
	}
}
