/*
 * Accumulates numeric buff values under keys made by joining string parts with "&", and can spread
 * one addition over several aggregate entries. RegisterDependency creates an entry for every
 * partial combination of a root's slot tokens, leaving unfilled slots as the wildcard token.
 * AppendBuff on such a root then adds to every registered entry whose slots agree with the given
 * parts, while GetBuff reads a single entry. Roots with no registration behave as plain counters,
 * one per exact key, created on first use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class BuffDataCluster {
    private const string SEPERATOR = "&";
    private string wildcard = string.Empty;
    /// <summary>
    /// Every entry by composed key; entries are created on first lookup and never removed here,
    /// only zeroed.
    /// </summary>
    private Dictionary<string, BuffData> cluster = new Dictionary<string, BuffData>();
    /// <summary>
    /// Per root, the entries made at registration, which AppendBuff updates together.
    /// </summary>
    private Dictionary<string, HashSet<BuffData>> dependencies = new Dictionary<string, HashSet<BuffData>>();
    private StringBuilder sb = new StringBuilder();

    public BuffDataCluster(string wildtoken) {
        Utils.Assert(!string.IsNullOrEmpty(wildtoken), string.Empty);
        wildcard = wildtoken;
    }

    /// <summary>
    /// With no registration for parts[0], the value goes only to the exact key of parts, which is
    /// created at zero if absent.
    /// </summary>
    public void AppendBuff(double value, string[] parts) {
        Utils.Assert((parts.Length > 0), string.Empty);
        string root = parts[0];

        HashSet<BuffData> hash = null;
        dependencies.TryGetValue(root, out hash);

        if (null == hash) {
            GetBuffData(parts, true).buffValue += value;
        }
        else {
            AppendBuffWithDependency(value, hash, parts);
        }
    }

    private void AppendBuffWithDependency(double value, HashSet<BuffData> hash, string[] parts) {
        string root = parts[0];
        // Composing [root] yields the key of the all-wildcard entry made at registration, so
        // rootData.parts has one slot per registered token set.
        BuffData rootData = GetBuffData(new string[] { root }, true);
        Utils.Assert(parts.Length <= rootData.parts.Length, "Buff dependency not registered!");

        int len = Math.Max(parts.Length, rootData.parts.Length);

        // With tokens [[a,b],[x]], appending [R,a,x] adds to R, R&a, R&a&x and R&*&x, but not to
        // R&b or R&b&x, because a clashes with b.
        foreach (BuffData bd in hash) {
            bool sameSlotForAll = true;

            for (int i = 1; i < len; i++) {
                string tok1 = (i < parts.Length) ? parts[i] : wildcard;
                string tok2 = (i < bd.parts.Length) ? bd.parts[i] : wildcard;

                // A wildcard on either side matches anything, and a missing trailing slot counts
                // as a wildcard.
                if (tok1 != tok2 && tok1 != wildcard && tok2 != wildcard) {
                    sameSlotForAll = false;
                    break;
                }
            }

            if (sameSlotForAll) {
                bd.buffValue += value;
            }
        }
    }

    public double GetBuff(string[] parts) {
        string root = parts[0];
        HashSet<BuffData> hash = null;
        dependencies.TryGetValue(root, out hash);

        if (null == hash) {
            return GetBuffData(parts, true).buffValue;
        } else {
            // Registered roots only read existing entries; an unregistered combination yields 0.
            BuffData bd = GetBuffData(parts, false);
            Utils.Assert(null != bd, "Buff dependency not registered!");

            return (null == bd) ? 0 : bd.buffValue;
        }
    }

    private BuffData GetBuffData(string[] parts, bool createIfNotExist = true) {
        string key = ComposeKey(parts);

        BuffData ret = null;
        cluster.TryGetValue(key, out ret);

        if (null == ret && createIfNotExist) {
            ret = new BuffData();
            ret.key = key;
            ret.parts = parts;
            ret.buffValue = 0;
            cluster.Add(key, ret);
        }

        return ret;
    }

    public void ClearDependencies() {
        dependencies.Clear();
    }

    /// <summary>
    /// Entries and keys are kept, so registered combinations survive; only values reset.
    /// </summary>
    public void ClearBuffData() {
        foreach (KeyValuePair<string, BuffData> kv in cluster) {
            kv.Value.buffValue = 0;
        }
    }

    public void RegisterDependency(string root, string[] tokens) {
        // regist all partial key for the wildcard root as dependencies
        string[][] tokens2D = { tokens };
        RegisterDependency(root, tokens2D);
    }

    /// <summary>
    /// Each root may be registered once; tokens[i] lists the values allowed in slot i+1.
    /// </summary>
    public void RegisterDependency(string root, string[][] tokens) {
        Utils.Assert(tokens.Length > 0, string.Empty);
        Utils.Assert(false == dependencies.ContainsKey(root), string.Empty);

        HashSet<BuffData> hash = new HashSet<BuffData>();
        dependencies.Add(root, hash);

        string[] parts = new string[tokens.Length + 1];

        parts[0] = root;
        for (int i = 0; i < tokens.Length; ++i) {
            parts[i + 1] = wildcard;
        }

        // The all-wildcard entry composes to just the root and matches any parts, so it collects
        // every append for that root.
        hash.Add(GetBuffData(parts, true));
        RegisterDependency_Recursive(hash, tokens, parts, tokens.Length);
    }

    /// <summary>
    /// Fills each still-wildcard slot with each of its tokens and recurses until slotRemain slots
    /// are filled, reaching every partial combination; a combination reached in another fill order
    /// composes to the same key, so the existing entry is reused.
    /// </summary>
    private void RegisterDependency_Recursive(HashSet<BuffData> hash, string[][] tokens, string[] parts, int slotRemain) {
        Utils.Assert(slotRemain >= 1, string.Empty);
        bool isRecurseEnd = (1 == slotRemain);

        for (int slot = 1; slot < parts.Length; ++slot) {
            if (parts[slot] != wildcard) continue;

            // regist all possible keys as dependencies
            int tokensIdx = slot - 1;
            foreach (string s in tokens[tokensIdx]) {
                // Cloned so sibling iterations and the caller's array keep their own wildcard
                // slots.
                string[] partsNew = parts.Clone() as string[];
                partsNew[slot] = s;

                BuffData bd = GetBuffData(partsNew, true);
                if (!hash.Contains(bd)) {
                    hash.Add(bd);
                }

                if (!isRecurseEnd) {
                    RegisterDependency_Recursive(hash, tokens, partsNew, slotRemain - 1);
                }
            }
        }
    }

    /// <summary>
    /// Joins parts with the separator, dropping trailing wildcard slots but keeping inner ones:
    /// [R,*,x] gives R&amp;*&amp;x and [R,a,*] gives R&amp;a.
    /// </summary>
    private string ComposeKey(string[] parts) {
        Utils.Assert(parts.Length > 0, string.Empty);
        string ret = string.Empty;

        if (parts[parts.Length - 1] == wildcard) {
            // trucate the wildcard part
            int validEndIdx = -1;
            for (int i = parts.Length - 2; i >= 0; --i) {
                if (parts[i] != wildcard) {
                    validEndIdx = i;
                    break;
                }
            }

            Utils.Assert(validEndIdx >= 0, string.Empty);

            for (int i = 0; i <= validEndIdx; ++i) {
                Utils.Assert(false == string.IsNullOrEmpty(parts[i]), string.Empty);
                if (sb.Length > 0) {
                    sb.Append(SEPERATOR);
                }

                sb.Append(parts[i]);
            }

            ret = sb.ToString();

            // The shared builder is emptied so the next composed key starts fresh.
            sb.Length = 0;
        }
        else {
            ret = string.Join(SEPERATOR, parts);
        }

        return ret;
    }
}
