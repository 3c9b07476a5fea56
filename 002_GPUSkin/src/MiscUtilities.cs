/*
 * Provides list extensions and one text helper: an in-place swap, full and range shuffles built on
 * Swap and UnityEngine.Random, a range exchange sort, a linear search, and a balanced-bracket
 * extractor.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public static class MiscUtilities {
	public static void Swap<T>(this IList<T> list, int source, int target) {
		T temp = list[source];
		list[source] = list[target];
		list[target] = temp;
	}

	// Fisher-Yates shuffle
	public static void Shuffle<T>(this IList<T> list) {
		for (int i = 0; i < list.Count - 1; ++i) {
			// right walks from the last index down to 1, and Random.Range's exclusive int maximum
			// makes right + 1 include right; for Count 3 the picks come from 0..2 and then 0..1.
			int right = list.Count - i - 1;
			int rand_idx = UnityEngine.Random.Range(0, right + 1);
			list.Swap(rand_idx, right);
		}
	}
	
	// inclusive
	public static void PartialShuffle<T>(this IList<T> list, int startIndex, int endIndex) {
		for (int i = startIndex; i < endIndex; ++i) {
			// This uses the same scheme over the inclusive range. For startIndex 2 and endIndex 5,
			// right is 5, then 4, then 3, and each pick comes from 2..right.
			int right = endIndex - (i - startIndex);
			int rand_idx = UnityEngine.Random.Range(startIndex, right + 1);
			list.Swap(rand_idx, right);
		}
	}

	// inclusive
	public static void PartialSort<T>(this IList<T> list, int startIndex, int endIndex) where T : IComparable<T> {
		// After each outer pass, list[i] holds the smallest item of i..endIndex. Because
		// out-of-order pairs are swapped at a distance, equal items keep no guaranteed order.
		for (int i = startIndex; i < endIndex + 1; ++i) {
			for (int j = i + 1; j < endIndex + 1; ++j) {
				if (list[i].CompareTo(list[j]) > 0) {
					list.Swap(i, j);
				}
			}
		}
	}

	public static int FindIndex<T>(this IList<T> list, T element) where T : IEquatable<T> {
		for (int i = 0; i < list.Count; ++i) {
			if (list[i].Equals(element)) {
				return i;
			}
		}
		return -1;
	}

    public static string GetContentInBracket(string content, string header, char begin, char end)
    {
        int content_start = content.IndexOf(header, System.StringComparison.Ordinal);
        if(content_start < 0)
        {
            Debug.LogError("[MiscUtilities.GetContentInBracket] Unable to find header in content!");
            return string.Empty;
        }

        char[] pair = { begin, end };

        int curly_brace_count = 0;

        int delim_index = content.IndexOf(begin, content_start);

        int real_start = delim_index;

        if(delim_index < 0)
        {
            Debug.LogError("[MiscUtilities.GetContentInBracket] Unable to find begin char after header!");
            return string.Empty;
        }

        curly_brace_count += 1;

        while(delim_index >= 0) //match
        {
            delim_index = content.IndexOfAny(pair, delim_index + 1);

            if (delim_index < 0)
            {
                Debug.LogError(string.Format("[MiscUtilities.GetContentInBracket] Broken pair found for {0} and {1}!", begin, end));
                return string.Empty;
            }

            if (content[delim_index] == begin)
            {
                curly_brace_count += 1;
            }
            else
            {
                curly_brace_count -= 1;
            }

            if (curly_brace_count <= 0)
            {
                break;
            }
        }

        // The search for the begin character starts at the header's first character, and both
        // outer delimiters are kept. For a{b{c}d}e with header a and braces, the depth goes 1, 2,
        // 1, 0 and the result is {b{c}d}.
        string result = content.Substring(real_start, delim_index - real_start + 1);
        return result;
    }
}
