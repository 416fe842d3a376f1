using System.Collections.Generic;
using System.Configuration.Internal;

using System.Threading; // механизм потоков
using System.Runtime.Serialization.Formatters.Binary; // двоичное форматирование
using System.Net.Sockets;

namespace ServerCategorizer {
	#region CQueueSafe
	/* Эта реализация предназначена для реализации процедуры категоризации через запросы.
	 * Сначала файл добавлятеся в эту Очередь, затем достаётся оттуда для обработки */
	internal class CQueueSafe<T> : System.Collections.Generic.Queue<T> {
		// механизм потоков
		private readonly object synchronization = new object();
		/// <summary>
		/// On an empty queue, Dequeue and Peek throw InvalidOperationException; the lock is still
		/// released.
		/// </summary>
		public new T Dequeue() {
			lock (synchronization) {
				return base.Dequeue();
			}
		}
		/// <summary>
		/// These methods hide rather than override, so only calls through a CQueueSafe reference
		/// take the lock.
		/// </summary>
		public new void Enqueue(T item) {
			lock (synchronization) {
				base.Enqueue(item);
			}
		}
		public new T Peek() {
			lock (synchronization) {
				return base.Peek();
			}
		}
	}
	#endregion
}
