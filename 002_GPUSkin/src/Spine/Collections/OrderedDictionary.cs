/*
 * Builds an OrderedDictionary from any sequence, keying each element with a caller-supplied
 * selector, and gives the debugger a flat view of the dictionary's pairs. The one-argument
 * overload forwards a null comparer to the full overload. The full overload checks its arguments,
 * then fills a new dictionary in a single pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace Spine.Collections
{
	/// <summary>
	/// Debugger display proxy: the watch window shows this object's Items instead of the
	/// dictionary's internal fields.
	/// </summary>
	internal class OrderedDictionaryDebugView<TKey, TValue>
	{
		private readonly OrderedDictionary<TKey, TValue> dictionary;

		public OrderedDictionaryDebugView(OrderedDictionary<TKey, TValue> dictionary)
		{
			this.dictionary = dictionary;
		}

		/// <summary>
		/// RootHidden makes the debugger list the pairs directly under the dictionary, not under an
		/// extra Items node. Each inspection copies the current pairs into a fresh array.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		public KeyValuePair<TKey, TValue>[] Items => dictionary.ToArray();
	}

	/// <summary>
	/// Provides a set of static methods for querying objects that implement <see cref="IEnumerable{KeyValuePair{TKey, TValue}}"/>.
	/// </summary>
	public static class CollectionExtensions
	{
		/// <summary>
		/// Creates an <see cref="OrderedDictionary{TKey, TValue}"/> from an <see cref="IEnumerable{TSource}"/>
		/// according to a specified key selector function.
		/// </summary>
		/// <typeparam name="TSource">
		/// The type of the elements of <paramref name="source"/>.
		/// </typeparam>
		/// <typeparam name="TKey">
		/// The type of the key returned by <paramref name="keySelector"/>.
		/// </typeparam>
		/// <param name="source">
		/// The <see cref="IEnumerable{TSource}" /> to create an <see cref="OrderedDictionary{TKey, TValue}"/> from.
		/// </param>
		/// <param name="keySelector">
		/// A function to extract a key from each element.
		/// </param>
		/// <returns>
		/// A <see cref="OrderedDictionary{TKey, TValue}"/> that contains keys and values.
		/// </returns>
		public static OrderedDictionary<TKey, TSource> ToOrderedDictionary<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			return source.ToOrderedDictionary(keySelector, null);
		}

		/// <inheritdoc cref="ToOrderedDictionary{TSource, TKey}(IEnumerable{TSource}, Func{TSource, TKey})"/>
		/// <param name="comparer">
		/// An <see cref="IEqualityComparer{T}"/> to compare keys.
		/// </param>
		/// <returns>
		/// A <see cref="OrderedDictionary{TKey, TValue}"/> that contains keys and values.
		/// </returns>
		public static OrderedDictionary<TKey, TSource> ToOrderedDictionary<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
		{
			// The checks run as soon as the method is called, because the method is not an
			// iterator. A null argument therefore fails at once, before any element is enumerated.
			if (source == null)
				throw new ArgumentNullException(nameof(source));
			if (keySelector == null)
				throw new ArgumentNullException(nameof(keySelector));

			// The comparer, which may be null, goes straight to the dictionary constructor. That
			// constructor decides how keys are compared.
			var result = new OrderedDictionary<TKey, TSource>(comparer);
			// Elements are added in the order the source yields them. For example, words "b","a"
			// with a first-letter selector give keys "b" then "a". Duplicate keys are left to
			// Add's behaviour.
			foreach (var element in source)
			{
				var key = keySelector(element);
				result.Add(key, element);
			}
			return result;
		}
	}
}
