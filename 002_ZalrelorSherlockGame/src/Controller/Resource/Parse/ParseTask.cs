/*
 * Abstract task that parses one input object into a TOutput result, reporting errors under the
 * resource error domain and logging in the Resources section. The input is required at
 * construction and kept until disposal. DoExecute hands it to the subclass's Parse, which has to
 * finish the task itself because DoExecute neither succeeds nor fails. Interruption does nothing,
 * so a running parse is not stopped.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource.Parse
{
    public abstract class ParseTask<TInput,TOutput> : TaskBase<TOutput>
        where TInput : class
        where TOutput : class
    {
        [CanBeNull]
        private TInput _inputDataData;

        protected override string errorDomain
        {
            get { return ResourceErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Resources; }
        }

        protected ParseTask([NotNull] TInput inputData)
        {
            if (inputData == null) throw new ArgumentNullException("inputData");

            this._inputDataData = inputData;
        }

        /// <see cref="TaskBase{TResultData}.DoExecute()"/>
        protected override void DoExecute()
        {
            this.Parse(this._inputDataData);
        }

        /// <see cref="TaskBase{TResultData}.DoInterrupt()"/>
        protected override void DoInterrupt()
        {
        }

        /// <see cref="Task.WillDispose"/>
        protected override void WillDispose()
        {
            // The input is cleared before base.WillDispose, so a disposed task no longer holds
            // possibly large input data.
            this._inputDataData = default(TInput);
            base.WillDispose();
        }

        protected abstract void Parse(TInput inputData);
    }
}
