// Stands in for the React behaviour-tree plug-in: Reactable (the tree asset) and Reactor (the
// MonoBehaviour that runs one), which the game names without a namespace, and React.NodeResult and
// the node kinds. A tree is Root > SequenceNode/SelectorNode > ActionNode; an ActionNode calls the
// method of its name on a component of the Reactor's GameObject, which returns
// IEnumerator<NodeResult> (the game's AI_* and level methods). The Reactor steps its tree every
// tickDuration seconds (0: every frame), maxStepsInFrame steps a tick, and starts it again from the
// root when it ends. ReactableRootCache keeps copies of roots made while a level loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace React
{
    public enum NodeResult
    {
        Failure,
        Success,
        Continue,
    }

    public abstract class BaseNode
    {
        public List<BaseNode> children = new List<BaseNode>();

        /// <summary>Yields Continue while running; its last value is the node's result.</summary>
        public abstract IEnumerator<NodeResult> NodeTask(Reactor reactor);

        public BaseNode Copy()
        {
            BaseNode copy = (BaseNode)MemberwiseClone();
            copy.children = children.ConvertAll(c => c.Copy());
            return copy;
        }

        /// <summary>Runs the child to its end, yielding Continue meanwhile; the result is in last.</summary>
        protected static IEnumerator<NodeResult> RunChild(BaseNode child, Reactor reactor, NodeResult[] last)
        {
            last[0] = NodeResult.Success;
            IEnumerator<NodeResult> task = child.NodeTask(reactor);
            while (task.MoveNext())
            {
                if (task.Current != NodeResult.Continue)
                {
                    last[0] = task.Current;
                    yield break;
                }
                yield return NodeResult.Continue;
            }
        }

        /// <summary>Sequence (stopOn Failure) or Selector (stopOn Success) over the children.</summary>
        protected IEnumerator<NodeResult> RunChildren(Reactor reactor, NodeResult stopOn)
        {
            NodeResult[] last = { stopOn == NodeResult.Failure ? NodeResult.Success : NodeResult.Failure };
            for (int i = 0; i < children.Count; i++)
            {
                IEnumerator<NodeResult> task = RunChild(children[i], reactor, last);
                while (task.MoveNext())
                {
                    yield return task.Current;
                }
                if (last[0] == stopOn)
                {
                    break;
                }
            }
            yield return last[0];
        }
    }

    public class Root : BaseNode
    {
        public override IEnumerator<NodeResult> NodeTask(Reactor reactor)
        {
            return RunChildren(reactor, NodeResult.Failure);
        }
    }

    public class SequenceNode : BaseNode
    {
        public override IEnumerator<NodeResult> NodeTask(Reactor reactor)
        {
            return RunChildren(reactor, NodeResult.Failure);
        }
    }

    public class SelectorNode : BaseNode
    {
        public override IEnumerator<NodeResult> NodeTask(Reactor reactor)
        {
            return RunChildren(reactor, NodeResult.Success);
        }
    }

    /// <summary>Calls methodName(args) on the first component of the Reactor's GameObject that has it.
    /// A missing method fails; a method that ends without a result succeeds; a condition (a method
    /// returning bool) succeeds when true.</summary>
    public class ActionNode : BaseNode
    {
        public string methodName;
        public object[] args = new object[0];

        public ActionNode(string methodName, params object[] args)
        {
            this.methodName = methodName;
            this.args = args ?? new object[0];
        }

        public override IEnumerator<NodeResult> NodeTask(Reactor reactor)
        {
            foreach (Component comp in reactor.GetComponents<Component>())
            {
                MethodInfo mi = comp.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (mi == null || mi.GetParameters().Length != args.Length)
                {
                    continue;
                }
                ParameterInfo[] ps = mi.GetParameters();
                object[] callArgs = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    Type t = ps[i].ParameterType;
                    callArgs[i] = (args[i] == null || t.IsInstanceOfType(args[i])) ? args[i] : t.IsEnum ? Enum.ToObject(t, args[i]) : Convert.ChangeType(args[i], t);
                }
                object result = mi.Invoke(comp, callArgs);
                if (result is bool)
                {
                    return Done((bool)result ? NodeResult.Success : NodeResult.Failure);
                }
                return result as IEnumerator<NodeResult> ?? Done(NodeResult.Success);
            }
            return Done(NodeResult.Failure);
        }

        private static IEnumerator<NodeResult> Done(NodeResult result)
        {
            yield return result;
        }
    }
}

public class Reactable : ScriptableObject
{
    public React.Root root = new React.Root();
    /// <summary>When set, a Reactor runs a copy that ReactableRootCache holds for this name, if any.</summary>
    public bool CacheRoot = true;

    public React.Root CopyOfTree()
    {
        return (React.Root)root.Copy();
    }

    /// <summary>
    /// Stand-in for a Reactable asset, which the editor would make: a level's behaviour tree shipped
    /// as text in Resources. Blocks of lines are tried in turn until one succeeds; each line is one
    /// action or condition of the tree, ["Method", args...], and a block runs its lines while they
    /// succeed. A name with no text gives an empty tree.
    /// </summary>
    public static Reactable Load(string name)
    {
        Reactable react = new Reactable();
        react.name = name;
        React.SelectorNode blocks = new React.SelectorNode();
        react.root.children.Add(blocks);
        UnityEngine.TextAsset text = UnityEngine.Resources.Load(name, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
        React.SequenceNode block = null;
        foreach (string line in text != null ? text.text.Split('\n') : new string[0])
        {
            System.Collections.ArrayList call = React.JsonSerializer.Decode(line) as System.Collections.ArrayList;
            if (call == null)
            {
                block = null;
                continue;
            }
            if (block == null)
            {
                block = new React.SequenceNode();
                blocks.children.Add(block);
            }
            block.children.Add(new React.ActionNode((string)call[0], call.GetRange(1, call.Count - 1).ToArray()));
        }
        return react;
    }

    internal React.Root TakeRoot()
    {
        React.Root cached = CacheRoot ? TSingleton<ReactableRootCache>.Instance(true, false).PopRoot(name) : null;
        return cached ?? root;
    }
}

public class Reactor : MonoBehaviour
{
    public Reactable reactable;
    public float tickDuration = 0.1f;
    public int maxStepsInFrame = 1;
    /// <summary>While set, the tree keeps its place and does not step.</summary>
    public bool logicPause;
    public Actor OwnerActor;

    private bool m_bStopped;
    private Reactable m_TaskOf;
    private IEnumerator<React.NodeResult> m_Task;
    private float m_fNextTick;

    /// <summary>Starts the current Reactable again from its root.</summary>
    public void Run()
    {
        m_bStopped = false;
        m_Task = null;
    }

    public void Stop()
    {
        m_bStopped = true;
        m_Task = null;
    }

    /// <summary>Drops the running task; the next step starts from the root.</summary>
    public void ResetTask()
    {
        m_Task = null;
    }

    private void Update()
    {
        if (m_bStopped || logicPause || reactable == null)
        {
            return;
        }
        if (tickDuration > 0f)
        {
            if (Time.time < m_fNextTick)
            {
                return;
            }
            m_fNextTick = Time.time + tickDuration;
        }
        for (int i = 0; i < Math.Max(1, maxStepsInFrame) && !m_bStopped && !logicPause; i++)
        {
            if (m_Task == null || m_TaskOf != reactable)
            {
                m_TaskOf = reactable;
                m_Task = reactable.TakeRoot().NodeTask(this);
            }
            if (!m_Task.MoveNext())
            {
                m_Task = null;
            }
        }
    }
}

/// <summary>Copies of Reactable roots made while loading a level, by Reactable name; a Reactor whose
/// Reactable caches its root takes one from here.</summary>
public class ReactableRootCache : TSingleton<ReactableRootCache>
{
    private Dictionary<string, Stack<React.Root>> m_dictRoots = new Dictionary<string, Stack<React.Root>>();

    public void PushRoot(string name, React.Root root)
    {
        if (string.IsNullOrEmpty(name) || root == null)
        {
            return;
        }
        Stack<React.Root> roots;
        if (!m_dictRoots.TryGetValue(name, out roots))
        {
            roots = new Stack<React.Root>();
            m_dictRoots[name] = roots;
        }
        roots.Push(root);
    }

    public React.Root PopRoot(string name)
    {
        Stack<React.Root> roots;
        if (name != null && m_dictRoots.TryGetValue(name, out roots) && roots.Count > 0)
        {
            return roots.Pop();
        }
        return null;
    }

    public void Clear()
    {
        m_dictRoots.Clear();
    }
}
