/*
 * Base for tasks that load a shared remote model so that only one task drives each load. On
 * execute, a model that is already loaded succeeds at once. If another task is already loading it,
 * the task subscribes and waits. Otherwise the task marks the model Loading, takes ownership and
 * calls the subclass's LoadModel. The subclass reports back through OnLoadComplete, which passes
 * the result to the model and then succeeds or calls FailOnLoadFailed.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Remote {
    public abstract class LoadRemoteModelTaskBase<TRemoteModel> : TaskBase<TRemoteModel>
        where TRemoteModel : class, IRemoteModel {

        [CanBeNull]
        private TRemoteModel _model;

        /// <summary>
        /// True only for the task that set the model to Loading, so OnComplete never resets a load
        /// owned by another task.
        /// </summary>
        private bool _isLoadOwner;

        protected LoadRemoteModelTaskBase([NotNull] TRemoteModel model) {
            if (model == null) throw new ArgumentNullException("model");

            this._model = model;
        }

        /// <see cref="TaskBase{TResultData}.DoExecute()"/>
        protected override void DoExecute() {
            this.ModelTrace("Load " + this._model);
            this._isLoadOwner = false;
            if (this._model.state.IsLoaded()) {
                this.ModelTrace("Model is loaded");
                this.Succeed(this._model);
                return;
            }

            if (this._model.state.IsLoading()) {
                this.ModelTrace("Model is loading - waiting");
                this._model.AddLoadDidComplete(this.OnOtherLoadComplete);
                return;
            }

            this.ModelTrace("Start load model");
            // Loading is set before LoadModel runs, so a task that executes in the meantime waits
            // instead of starting a second load.
            this._model.state = RemoteModelLoadState.Loading;
            this._isLoadOwner = true;
            this.LoadModel(this._model);
        }

        /// <see cref="TaskBase{TResultData}.OnComplete()"/>
        protected override void OnComplete() {
            base.OnComplete();
            // If the task that owns the load ends while still Loading, for example through
            // interruption or failure, the state is reset to LoadFailed so the model is not stuck
            // and a later task can retry.
            if (this._isLoadOwner && this._model.state == RemoteModelLoadState.Loading) {
                this.ModelTrace("Model load failed in OnComplete");
                this._model.state = RemoteModelLoadState.LoadFailed;
            }
            // Waiters unsubscribe here, so a later completion of the model does not call back into
            // a finished task.
            this._model.RemoveLoadDidComplete(this.OnOtherLoadComplete);
        }

        /// <see cref="Task.WillDispose()"/>
        protected override void WillDispose() {
            this._model = default(TRemoteModel);

            base.WillDispose();
        }

        /// <summary>
        /// Кастомная загрузка.
        /// </summary>
        protected abstract void LoadModel(TRemoteModel modelList);

        /// <summary>
        /// When load was failed. Load model returns fail result.
        /// </summary>
        /// <param name="parentError">Parent error. Error that got from modelList.</param>
        /// <param name="resultData">Loaded modelList</param>
        protected abstract void FailOnLoadFailed([CanBeNull] IError parentError, TRemoteModel resultData);

        protected void OnLoadComplete<TResultData>(IResult<TResultData> loadResult) where TResultData : class {
            // Results that arrive outside the working phase, for example after interruption, are
            // dropped and never reach the model.
            if (this.isWorkingPhase) {
                this.ModelTrace("Model load complete: " + loadResult);
                this._model.LoadFinished(loadResult);
                // Success is judged by the model's state after LoadFinished, not by the result
                // alone.
                if (this._model.state.IsLoaded()) {
                    this.Succeed(this._model);
                } else {
                    this.FailOnLoadFailed(loadResult.error, this._model);
                }
            }
        }

        private void OnOtherLoadComplete(IResult<IRemoteModel> loadResult) {
            if (this.isWorkingPhase) {
                this.ModelTrace("Model other load complete: " + loadResult);
                // Waiters rely only on the broadcast error: null means the owning task's load
                // succeeded.
                if (loadResult.error == null) {
                    this.Succeed(this._model);
                } else {
                    this.Fail(loadResult.error, this._model);
                }
            }
        }

        private void ModelTrace(string message) {
            this.Trace(LogSection.RemoteModel, message);
        }
    }
}
