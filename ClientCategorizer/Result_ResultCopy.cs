/*
 * Pairs a copy thread's end state with the exception it recorded.
 */
using System;

namespace ClientCategorizer
{
	class Result_ResultCopy
	{
		public THREAD_RESULT_COPY stateThread;
		public Exception error;
	}
}
