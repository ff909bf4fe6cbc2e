// Stand-in for the generic tree library Tree2, which is not served: only the members that the
// generated classes' GetPropiedades and SetPropiedades call.
using System.Collections.Generic;

namespace Tree
{
    public interface INode<T>
    {
        T Data { get; }
        INodeCollection<T> DirectChildren { get; }
        ITree<T> Tree { get; }
    }

    public interface INodeCollection<T>
    {
        IEnumerable<INode<T>> Nodes { get; }
    }

    public interface ITree<T>
    {
    }
}
