/*
 * Owns the Facebook subsystem. Setup takes the model and task factories, creates the shared
 * IFacebookInfo model and a FacebookApi wrapper, then marks setup complete. Each Create method
 * checks that setup has run, then asks the task factory for a new task bound to the same api and
 * info. That way the init, login and logout tasks all read and write one info object. The tasks
 * are only created here, not started. Disposal releases the info and both factories and drops the
 * api reference.
 */
using System;
using Facebook.Unity;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Task = System.Threading.Tasks.Task;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookController : Controller, IFacebookController
    {
        [DisposeMode(DisposeModeType.Required)]
        private IFacebookModelFactory _modelFactory = null;
        [DisposeMode(DisposeModeType.Required)]
        private IFacebookTaskFactory _taskFactory = null;
        [DisposeMode(DisposeModeType.Required)]
        private IFacebookInfo _facebookInfo = null;

        private IFacebookApi _facebookApi = null;
        
        /// <summary>
        /// The init task and the login task both receive this list. After initialization, the init
        /// task logs the player out when the current token fails the permission check against it.
        /// </summary>
        private static readonly string[] _requiredPermissions = new[] {"public_profile"};

        #region IFacebookController members

        public IFacebookInfo info => _facebookInfo;

        #endregion
        
        #region public methods

        /// <summary>
        /// Must run before any Create method. Null factories throw before any field is assigned, so
        /// a failed call leaves the controller not set up.
        /// </summary>
        public void Setup(IFacebookModelFactory modelFactory, IFacebookTaskFactory taskFactory) {
            if (modelFactory == null) {
                throw new ArgumentNullException("modelFactory");
            }
            if (taskFactory == null) {
                throw new ArgumentNullException("taskFactory");
            }

            _modelFactory = modelFactory;
            _taskFactory = taskFactory;
            
            _facebookInfo = modelFactory.CreateInfo();
            
            _facebookApi = new FacebookApi();

            SetupComplete();
        }

        public ITask<object> CreateInit()
        {
            CheckIsSetupCompleted();
            return _taskFactory.CreateFacebookInitTask(_facebookApi, _facebookInfo, _requiredPermissions, OnHideUnity);
        }

        public ITask<object> CreateLogIn()
        {
            CheckIsSetupCompleted();
            return _taskFactory.CreateFacebookLoginTask(_facebookApi, _facebookInfo, _requiredPermissions);
        }

        public ITask<object> CreateLogOut()
        {
            CheckIsSetupCompleted();
            return _taskFactory.CreateFacebookLogoutTask(_facebookApi, _facebookInfo);
        }

        public ITask<object> CreateRefreshAccessToken()
        {
            CheckIsSetupCompleted();
            return _taskFactory.CreateFacebookRefreshAccessTokenTask(_facebookApi);
        }
        #endregion

        #region Controller abstracts

        protected override LogSection defaultLogSection => LogSection.Facebook;

        /// <summary>
        /// The info is disposed before the factories, and each field is nulled, so a second dispose
        /// finds nothing left to release.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _facebookInfo?.Dispose();
            _facebookInfo = null;

            _modelFactory?.Dispose();
            _modelFactory = null;

            _taskFactory?.Dispose();
            _taskFactory = null;

            _facebookApi = null;
        }

        #endregion

        private void OnHideUnity(bool isGameShown)
        {
        }
    }
}
