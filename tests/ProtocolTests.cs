/*
 * Round-trips every concrete message type. Fill gives each public field its own value, GetBytes
 * writes the message and FromByteArray reads it into a fresh instance, and Diff walks both objects
 * to name the first field that differs. Fill and Diff both go through Fields, so MsgHead fields
 * are neither filled nor compared. s_seed only grows, so the values depend on the order of types
 * and fields. The second test checks that every GC message's length fits MComm's receive buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class ProtocolTests
{
    // Gives every field a value of its own, deterministically, so a field read back from the
    // wrong place or with the wrong width shows up.
    static int s_seed;

    /// <summary>
    /// Strings get "s" plus the counter's last digit, and primitives get counter % 100 + 1, so
    /// 1..100 fits even a byte; for example, seed 137 gives 38. Bools are always true, and enums
    /// take their last declared value. Arrays are filled in place with their length kept, while
    /// null arrays stay null and go untested.
    /// </summary>
    static object Fill(Type type, object current)
    {
        s_seed++;
        if (type == typeof(string)) return "s" + (s_seed % 10);
        if (type == typeof(bool)) return true;
        if (type.IsEnum)
        {
            Array values = Enum.GetValues(type);
            return values.Length > 0 ? values.GetValue(values.Length - 1) : Activator.CreateInstance(type);
        }
        if (type.IsPrimitive) return Convert.ChangeType(s_seed % 100 + 1, type);
        if (type.IsArray)
        {
            Array array = (Array)current;
            if (array == null) return null;
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Fill(type.GetElementType(), array.GetValue(i)), i);
            return array;
        }
        // Any other type is created if null and then filled field by field, recursively.
        object value = current ?? Activator.CreateInstance(type);
        foreach (FieldInfo field in Fields(type))
            field.SetValue(value, Fill(field.FieldType, field.GetValue(value)));
        return value;
    }

    static IEnumerable<FieldInfo> Fields(Type type)
    {
        return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType != typeof(MsgHead));
    }

    /// <summary>
    /// Returns null when the objects match; otherwise it returns the path to the first mismatch,
    /// for example "GCRoleList.roleList[0].roleName: s3 != s4".
    /// </summary>
    static string Diff(object expected, object actual, string path)
    {
        if (expected == null || actual == null)
            return expected == actual ? null : path;
        Type type = expected.GetType();
        if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            return expected.Equals(actual) ? null : path + ": " + expected + " != " + actual;
        if (type.IsArray)
        {
            Array a = (Array)expected, b = (Array)actual;
            if (a.Length != b.Length) return path + ".Length";
            for (int i = 0; i < a.Length; i++)
            {
                string d = Diff(a.GetValue(i), b.GetValue(i), path + "[" + i + "]");
                if (d != null) return d;
            }
            return null;
        }
        foreach (FieldInfo field in Fields(type))
        {
            string d = Diff(field.GetValue(expected), field.GetValue(actual), path + "." + field.Name);
            if (d != null) return d;
        }
        return null;
    }

    [Fact]
    public void EveryMessageWritesAndReadsBack()
    {
        // StEncDec, the plain packet that switches encryption on, is only ever written.
        Type[] messages = typeof(MsgBase).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(MsgBase)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && t != typeof(StEncDec))
            .ToArray();
        // Guards against the assembly scan finding nothing, which would let the test pass with no
        // messages checked.
        Assert.Contains(typeof(AW_QryLog_AccountChgRst), messages);
        List<string> faults = new List<string>();
        foreach (Type type in messages)
        {
            MsgBase sent = (MsgBase)Fill(type, Activator.CreateInstance(type));
            byte[] bytes = sent.GetBytes();
            MsgBase received = (MsgBase)Activator.CreateInstance(type);
            received.FromByteArray(bytes, 0, bytes.Length);
            // A length mismatch is reported instead of a field diff, since a misplaced field would
            // follow from it.
            string diff = bytes.Length != sent.GetMsgLen() ? "length " + bytes.Length + " != " + sent.GetMsgLen() : Diff(sent, received, type.Name);
            if (diff != null) faults.Add(type.Name + ": " + diff);
        }
        // Faults are collected first, so one run lists every failing message.
        Assert.True(faults.Count == 0, string.Join("\n", faults));
    }

    // MComm decrypts each message the client receives into MAX_MSG_SIZE bytes (MsgHead.TakeMsg
    // skips a longer one).
    [Fact]
    public void EveryReceivedMessageFitsWhatMCommReceives()
    {
        // Reads the private static limit by reflection.
        int max = (int)typeof(MComm).GetField("MAX_MSG_SIZE", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Only GC types are checked, the ones the client receives, each at its default-constructed
        // length.
        string[] over = typeof(MsgBase).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(MsgBase)) && !t.IsAbstract && t.Name.StartsWith("GC") && t.GetConstructor(Type.EmptyTypes) != null)
            .Select(t => (MsgBase)Activator.CreateInstance(t)).Where(m => m.GetMsgLen() > max)
            .Select(m => m.GetType().Name + " " + m.GetMsgLen()).ToArray();
        Assert.True(over.Length == 0, string.Join("\n", over));
    }
}
