// Stand-in for Grasshopper (the plug-in host): data trees (paths and branches).
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IEquatable<GH_Path>, IComparable<GH_Path>
    {
        public GH_Path(params int[] indices)
        {
            Indices = indices.ToArray();
        }

        public int[] Indices { get; }
        public int Length => Indices.Length;

        public bool Equals(GH_Path other) => other != null && Indices.SequenceEqual(other.Indices);
        public override bool Equals(object obj) => Equals(obj as GH_Path);
        public override int GetHashCode() => Indices.Aggregate(17, (h, i) => h * 31 + i);

        public int CompareTo(GH_Path other)
        {
            for (int i = 0; i < Math.Min(Length, other.Length); i++)
            {
                if (Indices[i] != other.Indices[i]) return Indices[i].CompareTo(other.Indices[i]);
            }
            return Length.CompareTo(other.Length);
        }

        public override string ToString() => "{" + string.Join(";", Indices) + "}";
    }

    public class GH_Structure<T> where T : IGH_Goo
    {
        private readonly SortedDictionary<GH_Path, List<T>> branches = new SortedDictionary<GH_Path, List<T>>();

        public IList<GH_Path> Paths => branches.Keys.ToList();

        public List<T> this[GH_Path path] => branches[path];

        public void Append(T data, GH_Path path)
        {
            if (!branches.TryGetValue(path, out var b)) branches[path] = b = new List<T>();
            b.Add(data);
        }

        public List<T> FlattenData() => branches.Values.SelectMany(b => b).ToList();
    }
}

namespace Grasshopper
{
    public class DataTree<T>
    {
        private readonly SortedDictionary<GH_Path, List<T>> branches = new SortedDictionary<GH_Path, List<T>>();

        public IList<GH_Path> Paths => branches.Keys.ToList();
        public int BranchCount => branches.Count;

        public List<T> Branch(GH_Path path) => branches.TryGetValue(path, out var b) ? b : null;
        public List<T> Branch(int index) => branches.Values.ElementAt(index);

        public List<T> EnsurePath(GH_Path path)
        {
            if (!branches.TryGetValue(path, out var b)) branches[path] = b = new List<T>();
            return b;
        }

        public void Add(T data, GH_Path path) => EnsurePath(path).Add(data);
        public void AddRange(IEnumerable<T> data, GH_Path path) => EnsurePath(path).AddRange(data);
        public List<T> AllData() => branches.Values.SelectMany(b => b).ToList();
    }
}
