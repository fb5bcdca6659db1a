// Stand-in for the engine's coroutine dispatcher: runs coroutines one step per Update. A coroutine
// is an enumeration; when it yields another enumeration, that one runs to its end first.
using System.Collections;
using System.Collections.Generic;

namespace Quasar.Coroutine
{
    public class CoroutineDispatcher
    {
        private readonly List<Stack<IEnumerator>> running = new List<Stack<IEnumerator>>();

        public bool Busy
        {
            get { return running.Count > 0; }
        }

        /// <summary>Its first step runs at the next Update.</summary>
        public void Start(IEnumerable coroutine)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(coroutine.GetEnumerator());
            running.Add(stack);
        }

        public void Update()
        {
            foreach (Stack<IEnumerator> stack in running.ToArray())
            {
                Step(stack);
                if (stack.Count == 0)
                {
                    running.Remove(stack);
                }
            }
        }

        /// <summary>
        /// Runs until the innermost coroutine yields something other than a coroutine, or all end;
        /// a finished inner coroutine hands over to its parent in the same step.
        /// </summary>
        private static void Step(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                IEnumerator current = stack.Peek();
                if (!current.MoveNext())
                {
                    stack.Pop();
                    continue;
                }

                IEnumerable inner = current.Current as IEnumerable;
                if (inner == null)
                {
                    return;
                }

                stack.Push(inner.GetEnumerator());
            }
        }
    }
}
