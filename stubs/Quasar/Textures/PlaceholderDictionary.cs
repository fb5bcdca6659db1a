// Helper for the asset stand-ins: a dictionary by asset name that makes a blank placeholder for a
// name it does not hold yet, so missing art needs no file.
using System;
using System.Collections.Generic;

namespace Quasar.Textures
{
    public class PlaceholderDictionary<T> : Dictionary<string, T>
    {
        private readonly Func<string, T> create;

        internal PlaceholderDictionary(Func<string, T> create)
        {
            this.create = create;
        }

        public new T this[string name]
        {
            get
            {
                lock (this)
                {
                    T value;
                    if (!TryGetValue(name, out value))
                    {
                        value = create(name);
                        Add(name, value);
                    }

                    return value;
                }
            }
            set
            {
                lock (this)
                {
                    base[name] = value;
                }
            }
        }
    }
}
