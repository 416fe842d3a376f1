using System;

namespace ClientCategorizer
{
	/// <summary>
	/// Доступны ли пути от клиента к серверу или сервер отсутствует
	/// </summary>
	public class ExceptionServerConnect : Exception
	{
		/// <summary>
		/// Carries no message or inner exception; the type alone marks the failure.
		/// </summary>
		public ExceptionServerConnect()
		{
		}
	}
}
