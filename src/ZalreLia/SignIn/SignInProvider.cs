/*
 * Abstract contract for a sign-in backend. Login, Logout and IsLoginValid take callbacks that
 * subclasses can keep in the protected fields. The protected On handlers receive each result, and
 * IsProviderAvailable tells whether the backend can be used.
 */
using System;

namespace ZalreLia.SignIn
{
	public abstract class SignInProvider
	{
		//Callback has been raised to unity from native platform
		protected Action<LogInResult> loginCallback = null;
		protected Action<LogOutResult> logoutCallback = null;
		protected Action<LoginValidationResult> validationCallback = null;

		public abstract void Login(Action<LogInResult> callback);
		public abstract void Logout(Action<LogOutResult> callback);
		public abstract void IsLoginValid(Action<LoginValidationResult> callback);

		protected abstract void OnLogin(LogInResult resultData);
		protected abstract void OnLogout(LogOutResult resultData);
		protected abstract void OnValidation(LoginValidationResult validationResult);
		public abstract bool IsProviderAvailable();
	}
}
