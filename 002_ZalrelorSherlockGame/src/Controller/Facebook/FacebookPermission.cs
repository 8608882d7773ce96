namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    /// <summary>
    /// Доступ к данным Facebook.
    /// </summary>
    public static class FacebookPermission
    {
        /// <summary>
        /// Список общих профилей. Он включает идентификатор пользователя, имя, фамилию, ссылку на 
        /// профиль, до которого разрешено использование приложений, и день рождения.
        /// </summary>
        public const string PUBLIC_PROFILE = "public_profile";

        /// <summary>
        /// Доступ к адресу электронной почты пользователя.
        /// </summary>
        public const string EMAIL = "email";
    }
}
