/*
 * Keeps a three-by-three grid of terrain segments around a center cell. Row 0 lies ahead along
 * positive z and row 2 behind, while columns 0 and 2 sit to the negative and positive x sides.
 * Start seeds the center with StartSegment and builds the other eight cells. Touching any row 0
 * segment drops row 2, slides the other rows back one, and builds a fresh row 0 around the new
 * center. _existingSegments tells CreateAllIfEmpty which cells still need building.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public GameObject StartSegment;
    public GameObject[] CenterSegmentPrefabs;
    public GameObject[] SideSegmentPrefabs;
    public Mesh MeshCenter;

    /// <summary>
    /// Indexed as [row, column]. Cell [1, 1] is the anchor from which every new segment is
    /// positioned.
    /// </summary>
    GameObject[,] _segments = new GameObject[3, 3];
    bool[,] _existingSegments = new bool[3, 3];

    void Start()
    {
        // Marking the center as existing stops CreateAllIfEmpty from instantiating a second
        // segment over StartSegment.
        _segments[1, 1] = StartSegment;
        _existingSegments[1, 1] = true;
        CreateAllIfEmpty();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Terrain")
        {
            // Only contact with a row 0 segment advances the grid; touching the center or rear
            // rows changes nothing.
            if (collision.gameObject == _segments[0, 0] || collision.gameObject == _segments[0, 1] || collision.gameObject == _segments[0, 2])
            {
                for (int i = 0; i < 3; i++)
                {
                    Destroy(_segments[2, i].gameObject);
                    _existingSegments[2, i] = false;
                }

                // Counting down copies row 1 into row 2 before row 0 overwrites row 1. Counting up
                // would copy row 0 into both rows.
                for (int i = 1; i >= 0; i--)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        _segments[i + 1, j] = _segments[i, j];
                        _existingSegments[i + 1, j] = true;
                    }
                }

                // Row 0 still references the objects now in row 1. Clearing its flags lets
                // CreateAllIfEmpty overwrite those references with new segments placed around the
                // new center, the former [0, 1].
                for (int i = 0; i < 3; i++)
                {
                    _existingSegments[0, i] = false;
                }

                CreateAllIfEmpty();
            }
        }
    }

    /// <summary>
    /// Builds the cell at row x, column y only when segmentExists is false. It picks a random
    /// center prefab for column 1 or a random side prefab otherwise, and places it relative to cell
    /// [1, 1].
    /// </summary>
    void CreateIfEmpty(bool segmentExists, int x, int y)
    {
        // Size.x spaces rows along z with 10 units of overlap, and size.y spaces columns along x
        // with 1 unit of overlap. With size.x 100 and size.y 20, a row 0 cell sits 90 units ahead
        // of the center and a column 0 cell 19 units to its left.
        Vector3 segmentSize = MeshCenter.bounds.size;

        if (!segmentExists)
        {
            if (x == 0 && y == 0)
            {
                _segments[x, y] = Instantiate(SideSegmentPrefabs[Random.Range(0, SideSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x - (segmentSize.y) + 1f, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z + (segmentSize.x) - 10f), _segments[1, 1].transform.rotation);
                _existingSegments[x, y] = true;
            }
            if (x == 0 && y == 1)
            {
                _segments[x, y] = Instantiate(CenterSegmentPrefabs[Random.Range(0, CenterSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z + (segmentSize.x) - 10f), _segments[1, 1].transform.rotation);
                _existingSegments[x, y] = true;
            }
            if (x == 0 && y == 2)
            {
                // Column 2 cells take the center's rotation turned 180 degrees about its own z
                // axis, while column 0 cells use the center's rotation unchanged.
                _segments[x, y] = Instantiate(SideSegmentPrefabs[Random.Range(0, SideSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x + (segmentSize.y) - 1f, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z + (segmentSize.x) - 10f), _segments[1, 1].transform.rotation * Quaternion.Euler(0f, 0f, 180f));
                _existingSegments[x, y] = true;
            }
            if (x == 1 && y == 0)
            {
                _segments[x, y] = Instantiate(SideSegmentPrefabs[Random.Range(0, SideSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x - (segmentSize.y) + 1f, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z), _segments[1, 1].transform.rotation);
                _existingSegments[x, y] = true;
            }
            if (x == 1 && y == 1)
            {
                _segments[x, y] = Instantiate(CenterSegmentPrefabs[Random.Range(0, CenterSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z), _segments[1, 1].transform.rotation);
                _existingSegments[x, y] = true;
            }
            if (x == 1 && y == 2)
            {
                _segments[x, y] = Instantiate(SideSegmentPrefabs[Random.Range(0, SideSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x + (segmentSize.y) - 1f, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z), _segments[1, 1].transform.rotation * Quaternion.Euler(0f, 0f, 180f));
                _existingSegments[x, y] = true;
            }
            if (x == 2 && y == 0)
            {
                _segments[x, y] = Instantiate(SideSegmentPrefabs[Random.Range(0, SideSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x - (segmentSize.y) + 1f, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z - (segmentSize.x) + 10f), _segments[1, 1].transform.rotation);
                _existingSegments[x, y] = true;
            }
            if (x == 2 && y == 1)
            {
                _segments[x, y] = Instantiate(CenterSegmentPrefabs[Random.Range(0, CenterSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z - (segmentSize.x) + 10f), _segments[1, 1].transform.rotation);
                _existingSegments[x, y] = true;
            }
            if (x == 2 && y == 2)
            {
                _segments[x, y] = Instantiate(SideSegmentPrefabs[Random.Range(0, SideSegmentPrefabs.Length)], new Vector3(_segments[1, 1].transform.position.x + (segmentSize.y) - 1f, _segments[1, 1].transform.position.y, _segments[1, 1].transform.position.z - (segmentSize.x) + 10f), _segments[1, 1].transform.rotation * Quaternion.Euler(0f, 0f, 180f));
                _existingSegments[x, y] = true;
            }
        }
    }

    /// <summary>
    /// Visits the cells row by row. Every placement reads [1, 1], which is already filled whenever
    /// this runs.
    /// </summary>
    void CreateAllIfEmpty()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                CreateIfEmpty(_existingSegments[i, j], i, j);
            }
        }
    }
}
