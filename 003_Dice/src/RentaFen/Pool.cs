/*
 * Recycles instances of T through a stack, so the most recently returned object is handed out
 * first.
 */
using System.Collections.Generic;

namespace RentaFen
{
	public class Pool<T> where T: new()
	{
		private Stack<T> instances = new Stack<T>();
		
		/// <summary>
		/// Pops a returned instance if one is waiting; if the stack is empty, it constructs a fresh
		/// one with the parameterless constructor.
		/// </summary>
		public T Get() {
			T t = default(T);
			if (instances.Count > 0) {
				t = instances.Pop();
			}else{
				t = new T();
			}
			return t;
		}
		
		public void Return(T instance) {
			instances.Push(instance);
		}
	}
}
