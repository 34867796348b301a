// Written for this project in place of the game's missing CLZF2: LZF compression of byte arrays.
using System;

/// <summary>
/// LZF format. A control byte below 32 starts a run of (control + 1) literal bytes. Any other
/// control byte starts a back reference: its top 3 bits are the length - 2 (7 means an extra
/// byte follows to add to it), its low 5 bits and the next byte are the distance - 1 back into
/// the output, high bits first.
/// </summary>
public static class CLZF2
{
    private const int HASH_LOG = 14;
    private const int MAX_LITERAL = 32;
    private const int MAX_OFFSET = 1 << 13;
    private const int MAX_MATCH = 7 + 255 + 2;

    public static byte[] Compress(byte[] input)
    {
        int n = input.Length;
        // Worst case: every byte a literal, plus one control byte per run.
        byte[] output = new byte[n + n / MAX_LITERAL + 1];
        int op = 0;

        // Last position where each 3-byte sequence's hash was seen, or -1.
        int[] table = new int[1 << HASH_LOG];
        for (int i = 0; i < table.Length; i++)
            table[i] = -1;

        int ip = 0;
        int lit_start = 0;
        while (ip < n - 2)
        {
            int h = hash(input, ip);
            int r = table[h];
            table[h] = ip;
            int off = ip - r - 1;

            if (r >= 0 && off < MAX_OFFSET
                && input[r] == input[ip] && input[r + 1] == input[ip + 1] && input[r + 2] == input[ip + 2])
            {
                int max_len = Math.Min(MAX_MATCH, n - ip);
                int len = 3;
                while (len < max_len && input[r + len] == input[ip + len])
                    len++;

                op = put_literals(input, lit_start, ip, output, op);

                int l = len - 2;
                if (l < 7)
                {
                    output[op++] = (byte)((l << 5) | (off >> 8));
                }
                else
                {
                    output[op++] = (byte)((7 << 5) | (off >> 8));
                    output[op++] = (byte)(l - 7);
                }
                output[op++] = (byte)off;

                for (int p = ip + 1; p < ip + len && p < n - 2; p++)
                    table[hash(input, p)] = p;
                ip += len;
                lit_start = ip;
            }
            else
            {
                ip++;
            }
        }
        op = put_literals(input, lit_start, n, output, op);

        Array.Resize(ref output, op);
        return output;
    }

    public static byte[] Decompress(byte[] input)
    {
        // First pass: the output length.
        int size = 0;
        int ip = 0;
        while (ip < input.Length)
        {
            int ctrl = input[ip++];
            if (ctrl < 32)
            {
                size += ctrl + 1;
                ip += ctrl + 1;
            }
            else
            {
                int len = ctrl >> 5;
                if (len == 7)
                    len += input[ip++];
                size += len + 2;
                ip++;
            }
        }

        byte[] output = new byte[size];
        int op = 0;
        ip = 0;
        while (ip < input.Length)
        {
            int ctrl = input[ip++];
            if (ctrl < 32)
            {
                int len = ctrl + 1;
                Buffer.BlockCopy(input, ip, output, op, len);
                ip += len;
                op += len;
            }
            else
            {
                int len = ctrl >> 5;
                if (len == 7)
                    len += input[ip++];
                len += 2;
                int r = op - ((ctrl & 0x1f) << 8) - input[ip++] - 1;
                if (r < 0)
                    throw new ArgumentException("LZF back reference before the start of the data");
                // Byte by byte: the reference may overlap the bytes being written.
                for (int i = 0; i < len; i++)
                    output[op++] = output[r++];
            }
        }
        return output;
    }

    private static int hash(byte[] b, int i)
    {
        int v = (b[i] << 16) | (b[i + 1] << 8) | b[i + 2];
        return (int)(((uint)v * 2654435761u) >> (32 - HASH_LOG));
    }

    // Writes input[from..to) as literal runs of at most 32 bytes.
    private static int put_literals(byte[] input, int from, int to, byte[] output, int op)
    {
        while (from < to)
        {
            int len = Math.Min(MAX_LITERAL, to - from);
            output[op++] = (byte)(len - 1);
            Buffer.BlockCopy(input, from, output, op, len);
            op += len;
            from += len;
        }
        return op;
    }
}
