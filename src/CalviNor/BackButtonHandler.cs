/*
 * Keeps a last-in-first-out stack of callbacks for the Escape key. Each callback gets an id from a
 * rising counter; hashList holds the ids in push order and functionHash maps each id to its
 * callback. Each Escape press first raises OnBackButtonPressed, then runs and removes the newest
 * callback. The static helpers go through Instance, which Awake sets, so that object must have
 * woken before they are called.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

namespace CalviNor
{
	public class BackButtonHandler : MonoBehaviour
	{
		public static BackButtonHandler Instance;
		
		private Dictionary<int, MethodVoid> functionHash = new Dictionary<int, MethodVoid>();
		private List<int> hashList = new List<int>();
        private int countNumber = 0;

        public event MethodInt OnBackButtonPressed;

        void Awake()
        {
            Instance = this;
        }

		void Update()
        {
			if (Input.GetKeyDown(KeyCode.Escape))
			{
                if (OnBackButtonPressed != null)
                {
                    // Handlers receive countNumber, the id the next added callback would get, not
                    // the id on top of the stack.
                    OnBackButtonPressed.Invoke(countNumber);
                }

				// Checked after the event, so handlers that remove entries may leave nothing to
				// pop.
				if (hashList.Count > 0)
				{
					Pop();
				}
			}
		}

		void Pop()
		{
			var hashNumber = hashList[hashList.Count - 1];

			var function = functionHash[hashNumber];

			function();

			// Removal comes after the call; RemoveCallback ignores ids already gone, so a callback
			// that removes itself does no harm.
			RemoveCallback(hashNumber);
		}

		void RemoveCallback(int hashNumber)
		{
            if (hashList.Contains(hashNumber))
            {
                Debug.Log("Remove: " + hashNumber);
                hashList.Remove(hashNumber);
                functionHash.Remove(hashNumber);
            }
		}

		MethodVoid AddCallback(MethodVoid function)
		{
			var hashNumber = GenerateHashNumber();

			Debug.Log("Add: " + hashNumber);

			hashList.Add(hashNumber);
			functionHash.Add(hashNumber, function);

            // The returned wrapper runs the callback and takes its id off the stack, so calling it
            // outside Escape keeps the stack in step.
            return () => { function(); RemoveCallback(hashNumber); return; };
        }

        int AddCallbackWithHash(MethodVoid function)
        {
            var hashNumber = GenerateHashNumber();

            Debug.Log("Add: " + hashNumber);

            hashList.Add(hashNumber);
            functionHash.Add(hashNumber, function);

            return hashNumber;
        }

        int GenerateHashNumber()
		{
			// Post-increment: the first id is 0, then 1, 2 and so on; removed ids are never handed
			// out again.
			return countNumber++;
		}

        public static MethodVoid Add(MethodVoid function)
        {
            return Instance.AddCallback(function);
        }

        public static int AddWithHash(MethodVoid function)
        {
            return Instance.AddCallbackWithHash(function);
        }

        public static void Remove(int hashNumber)
		{
			Instance.RemoveCallback(hashNumber);
		}
	}
}
