/*
 * Maps item indices to pixel offsets for variable-size list items, split into 100-item
 * ItemSizeChunk blocks. A size change marks the lowest affected chunk dirty. Update then
 * recomputes chunk offsets and base positions from that chunk on demand, so lookups don't rescan
 * the whole list.
 */
using System.Collections.Generic;

public class ItemSizeTable
{
	public const int ChunkSize = 100;

	public float TotalSize;

	public float defaultItemSize = 20f;

	private List<ItemSizeChunk> chunks = new List<ItemSizeChunk>();

	private int dirtyChunkIndex = int.MaxValue;

	public ItemSizeTable(float itemSize)
	{
		defaultItemSize = itemSize;
	}

	public void SetItemCount(int itemCount)
	{
		dirtyChunkIndex = 0;
		TotalSize = 0f;
		// For example, 250 items give 3 chunks with 50 in the last, 200 items give 2 full chunks,
		// and 0 items removes every chunk.
		int remainder = itemCount % 100;
		int lastChunkCount = remainder;
		int chunkCount = itemCount / 100;
		if (remainder > 0)
		{
			chunkCount++;
		}
		else
		{
			lastChunkCount = 100;
		}
		int currentCount = chunks.Count;
		if (currentCount > chunkCount)
		{
			int removeCount = currentCount - chunkCount;
			chunks.RemoveRange(chunkCount, removeCount);
		}
		else if (currentCount < chunkCount)
		{
			int addCount = chunkCount - currentCount;
			for (int i = 0; i < addCount; i++)
			{
				ItemSizeChunk chunk = new ItemSizeChunk(currentCount + i, defaultItemSize);
				chunks.Add(chunk);
			}
		}
		currentCount = chunks.Count;
		if (currentCount == 0)
		{
			return;
		}
		for (int j = 0; j < currentCount - 1; j++)
		{
			chunks[j].SetCount(100);
		}
		chunks[currentCount - 1].SetCount(lastChunkCount);
		for (int k = 0; k < currentCount; k++)
		{
			TotalSize += chunks[k].totalSize;
		}
	}

	public void SetItemSize(int itemIndex, float size)
	{
		int chunkIndex = itemIndex / 100;
		// For example, item 250 lives in chunk 2 at slot 50.
		int indexInChunk = itemIndex % 100;
		float change = chunks[chunkIndex].SetItemSize(indexInChunk, size);
		// An unchanged size leaves the dirty marker alone, so writing the same value again
		// triggers no recomputation.
		if (change != 0f && chunkIndex < dirtyChunkIndex)
		{
			dirtyChunkIndex = chunkIndex;
		}
		TotalSize += change;
	}

	public float GetItemOffset(int itemIndex)
	{
		Update(true);
		int chunkIndex = itemIndex / 100;
		int indexInChunk = itemIndex % 100;
		return chunks[chunkIndex].GetItemOffset(indexInChunk);
	}

	/// <summary>
	/// Binary-searches the chunks by base and end offset, then searches the found chunk by item; if
	/// nothing matches, both outputs stay 0. For example, with 20-pixel items, offset 2010 falls in
	/// chunk 1 (2000 to 4000) and gives item 100 at offset 2000.
	/// </summary>
	public void FindItemAtOffset(float offset, ref int itemIndex, ref float itemOffset)
	{
		Update(true);
		itemIndex = 0;
		itemOffset = 0f;
		int count = chunks.Count;
		if (count == 0)
		{
			return;
		}
		ItemSizeChunk found = null;
		int low = 0;
		int high = count - 1;
		while (low <= high)
		{
			int mid = (low + high) / 2;
			ItemSizeChunk chunk = chunks[mid];
			if (chunk.baseOffset <= offset && chunk.endOffset >= offset)
			{
				found = chunk;
				break;
			}
			if (offset > chunk.endOffset)
			{
				low = mid + 1;
			}
			else
			{
				high = mid - 1;
			}
		}
		int indexInChunk = -1;
		if (found != null)
		{
			indexInChunk = found.FindItemIndex(offset - found.baseOffset);
		}
		else
		{
			return;
		}
		if (indexInChunk >= 0)
		{
			itemIndex = indexInChunk + found.chunkIndex * 100;
			itemOffset = found.GetItemOffset(indexInChunk);
		}
	}

	public void Update(bool updateAll)
	{
		int count = chunks.Count;
		if (count != 0 && dirtyChunkIndex < count)
		{
			int updated = 0;
			for (int i = dirtyChunkIndex; i < count; i++)
			{
				updated++;
				ItemSizeChunk chunk = chunks[i];
				dirtyChunkIndex++;
				chunk.UpdateOffsets();
				if (i == 0)
				{
					chunk.baseOffset = 0f;
					chunk.endOffset = chunk.totalSize;
				}
				else
				{
					chunk.baseOffset = chunks[i - 1].endOffset;
					chunk.endOffset = chunk.baseOffset + chunk.totalSize;
				}
				// With updateAll false, at most two chunks are refreshed per call. dirtyChunkIndex
				// has already moved past them, so the next call continues from there.
				if (!updateAll && updated > 1)
				{
					break;
				}
			}
		}
	}
}
