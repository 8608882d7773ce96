/*
 * A task that loads one localization file, parses it into a LocalizedStrings group and adds that
 * group to the manager. Executing the task runs the resource loader as a child task. The loader's
 * completion callback then either parses the text or fails with an error. On success the task
 * completes with null data, because the result is the new group in the manager. The locale and
 * group name both come from the asset given at construction.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public class LocalizationLoadTask : TaskBase<object>
    {
        public LocalizationLoadTask([NotNull] ILocalizationManager localizationManager,
            [NotNull] ITask<IResource<string>> resourceLoader,
            [NotNull] ILocalizationParser parser,
            ILocalizationFileAsset asset)
        {
            if (localizationManager == null) throw new ArgumentNullException(nameof(localizationManager));
            if (resourceLoader == null) throw new ArgumentNullException(nameof(resourceLoader));
            if (parser == null) throw new ArgumentNullException(nameof(parser));
            if (asset == null) throw new ArgumentNullException(nameof(asset));

            _parser = parser;
            _loader = resourceLoader;
            _localizationManager = localizationManager;
            // The locale is taken from the asset now, and Parse tags the new group with it.
            _currentLocale = asset.locale;
            _asset = asset;
        }

        protected override string errorDomain { get { return LocalizationErrorCode.domain; } }
        protected override LogSection defaultLogSection { get { return LogSection.Localization; } }

        protected override void DoExecute()
        {
            this.ExecuteChildTask(_loader, this.OnLoaderCompleted);
        }

        private void OnLoaderCompleted(ITaskResult<ITask<IResource<string>>, IResource<string>> r)
        {
            // Both the resource and its text must be present; a null text with no loader error is
            // reported as LOAD_FAILED below.
            if (r.error == null && r.data?.data != null)
            {
                ILocalizedStrings strings = null;
                Exception parseException = null;

                try
                {
                    strings = this.Parse(r.data.data);
                }
                catch (Exception ex)
                {
                    parseException = ex;
                }

                if (strings != null && parseException == null)
                {
                    this.Trace("Add Strings to manager");
                    // This call sits outside the try block, so if AddStrings rejects a duplicate
                    // group and locale, that exception does not become PARSE_FAILED.
                    _localizationManager.AddStrings(strings);
                    this.CompleteWith(new TaskResult<ITask<object>, object>(this, null));
                }
                else
                {
                    this.Trace($"Parse failed. strings={strings}, parseException={parseException}");
                    this.Fail(this.CreateError(LocalizationErrorCode.PARSE_FAILED,
                            $"Parse <{_asset.GetFullName()}> failed dur to " + 
                                (parseException != null 
                                    ? $"exception: {parseException}" 
                                    : "null strings"))
                    );
                }
            }
            else
            {
                // The loader's own error is passed on unchanged and keeps its own domain; a
                // LOAD_FAILED error is created only when the loader gave none.
                IError error = r.error ?? CreateError(LocalizationErrorCode.LOAD_FAILED,
                    "LocalizationLoadTask#OnLocalizationAssetLoaded failed");
                this.Fail(error);
            }
        }

        private ILocalizedStrings Parse(string content)
        {
            var strings = new LocalizedStrings(_currentLocale, LocalizationUtil.GetLocalizationGroupName(_asset));
            // allowEmpty is true, so a file holding only blank and comment lines parses without
            // throwing. isEmpty then makes Parse return null, and the task fails with PARSE_FAILED
            // and the text "null strings". A key repeated in the file keeps its last value,
            // because AddString overwrites.
            _parser.Parse(content, strings.AddString, null, true);
            this.Trace($"Parse content for {strings}");
            return strings.isEmpty ? null : strings;
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _parser = null;
            _loader = null;
            _currentLocale = null;
            _localizationManager = null;
            _asset = null;
        }

        /// <summary>
        /// Both error codes carry the same Lang.localizationErrorLoadFailedMsg text. It is resolved
        /// through ToString at this point, which throws if no LocalizationManager instance is
        /// registered.
        /// </summary>
        private IError CreateError(int code, string description) 
        {
            return new Error(LocalizationErrorCode.domain, 
                code, 
                description, 
                Lang.localizationErrorLoadFailedMsg.ToString());
        }

        private ITask<IResource<string>> _loader;
        private ILocale _currentLocale;
        private ILocalizationParser _parser;
        private ILocalizationManager _localizationManager;
        private ILocalizationFileAsset _asset;
    }
}
