/*
 * Draws a fading trail behind the object as a mesh on its own GameObject. LateUpdate passes the
 * current position to ExtendTrail, which keeps up to 10 points in a ring buffer. BuildMesh turns
 * those points into two crossed ribbons whose alpha falls with distance from the newest point.
 */
using UnityEngine;

public class rcRtmTrail : MonoBehaviour {
    /// <summary>
    /// Ring buffer capacity; point indices wrap modulo this value.
    /// </summary>
    static int m_MaxPoints = 10;
	private static float m_MinSpacing = 5.5f;
    /// <summary>
    /// Compared with squared distances, so no square root is needed.
    /// </summary>
    private float m_MinSpacingSq = m_MinSpacing*m_MinSpacing;
    private int m_NumPoints;
    private bool m_Updated;

    private Mesh m_Mesh;
    private GameObject m_MeshGO;

    private Vector3 m_LastPos = Vector3.zero;
    private Vector3[] m_Points = new Vector3[m_MaxPoints];
    /// <summary>
    /// Distance along the trail over which alpha fades from 1 to 0.
    /// </summary>
    private float m_Length = 13f;
    

	public Material materialAcc;
	
	// Geometry records (reused each LateUpdate)
	private Vector3[] vertices;
	private Vector2[] uvs;
	private Color[] colors;
	private int[] triangles;

    public float Length { get { return m_Length; } set { m_Length = value; } }
	
    void Awake () {        
        m_MinSpacingSq = m_MinSpacing * m_MinSpacing;

        // The mesh object sits at the world origin with no rotation, so world-space points work
        // directly as vertices.
        m_MeshGO = new GameObject(name );
        m_MeshGO.transform.position = Vector3.zero;
        m_MeshGO.transform.rotation = Quaternion.identity;

        m_Mesh = new Mesh();
        MeshFilter meshFilter = m_MeshGO.AddComponent<MeshFilter>();
        meshFilter.mesh = m_Mesh;
        
        MeshRenderer meshRenderer = m_MeshGO.AddComponent<MeshRenderer>();
        meshRenderer.sharedMaterial = materialAcc;
	}
	
    void reloadMesh() {
        if (m_Mesh!=null){
          Mesh.Destroy(m_Mesh);
        }
        m_Mesh = new Mesh();

        MeshFilter mf = m_MeshGO.GetComponent<MeshFilter>();
        mf.mesh = m_Mesh;

        // With the count at zero, the next ExtendTrail restarts the trail at one position.
        m_NumPoints = 0;
    }

    public void Cleanup() {
        Destroy(m_MeshGO);
    }

    public void moveAllMesh() {
		reloadMesh();
    }

    public void ExtendTrail(Vector3 zPos) {
        // Storing the first position twice gives BuildMesh one section to work with.
        if (m_NumPoints==0) {
            m_Points[m_NumPoints++] = zPos;
            m_Points[m_NumPoints++] = zPos;
            return;
        }
	

        // If the position is more than 5.5 units from the second-newest point, a new point is
        // appended; otherwise the newest point moves to it, so the head follows the object
        // smoothly.
        int prevNdx = (m_NumPoints-2)%m_MaxPoints;
        Vector3 lastPos = m_Points[prevNdx];

		float sqDist = Vector3.SqrMagnitude(lastPos-zPos);
        
        
		if (sqDist > m_MinSpacingSq){
            int ndx = m_NumPoints++ % m_MaxPoints;
            m_Points[ndx] = zPos;
            m_Updated = true;
        } else {
            int ndx = (m_NumPoints -1) % m_MaxPoints;
            m_Points[ndx] = zPos;
			m_Updated = true;
        }
    }

    void LateUpdate () {
		ExtendTrail(transform.position);
			
        if (m_Updated) {
            BuildMesh(m_Length);
            m_Updated = false;
        }
    }

    void BuildMesh(float zLength) {
		float width = 0.1f;
	
        // Example: 4 points give 3 sections, 16 vertices (4 per point) and 36 triangle indices.
        int numSections = Mathf.Min(m_NumPoints,m_MaxPoints)-1;
        if (numSections<1) {
            return;
        }

        // Allocate, or reallocate if needed
		int numVertices = (2+numSections*2)*2;
		// Buffers are reused and reallocated only when the section count changes.
		if (vertices==null || vertices.Length!=numVertices) vertices = new Vector3[numVertices];
		
		int numUVs = (2+numSections*2)*2;
		if (uvs==null || uvs.Length!=numUVs) uvs = new Vector2[numUVs];
		
		int numColors = (2+numSections*2)*2;
		if (colors==null || colors.Length!=numColors) colors = new Color[numColors];
		
        int numTriangles = numSections*12;
		if (triangles==null || 	triangles.Length!=numTriangles) triangles = new int[numTriangles];

        //
        //      a   c   e   g
        //
        //      b   d   f   h
        //
        int fromNdx = (m_NumPoints - 1 + m_MaxPoints)%m_MaxPoints;
        int toNdx = (fromNdx - 1 + m_MaxPoints)%m_MaxPoints;
        Vector3 fromPos = m_Points[fromNdx];

        int vertNdx = 0;
        int triNdx = 0;

        Vector2 uv = new Vector2(0,0);
        Color c = new Color(0,0,0,0);
        // Reset section's geometry indices
        vertices[vertNdx  ] = fromPos;
        vertices[vertNdx+1] = fromPos;
        vertices[vertNdx+2] = fromPos;
        vertices[vertNdx+3] = fromPos;
        uvs[vertNdx  ] = uv;
        uvs[vertNdx+1] = uv;
        uvs[vertNdx+2] = uv;
        uvs[vertNdx+3] = uv;
        colors[vertNdx  ] = c;
        colors[vertNdx+1] = c;
        colors[vertNdx+2] = c;
        colors[vertNdx+3] = c;
        vertNdx += 4;

        float toV = 0;
        float lenSoFar = 0;
        for (int i=0;i<numSections;++i) {
            Vector3 toPos = m_Points[toNdx];
            toNdx = ((toNdx - 1) + m_MaxPoints)%m_MaxPoints;

            Vector3 dir = toPos - fromPos;
            // left is horizontal and perpendicular to the segment, and up is perpendicular to the
            // segment and the x axis; offsets of width along each form the two ribbons.
            Vector3 left = Vector3.Cross(dir,Vector3.up).normalized;
            Vector3 up = Vector3.Cross(dir,Vector3.right).normalized;
        
            // Cubic falloff: at half of Length alpha is 1-0.125 = 0.875, and at or past Length it
            // is 0.
            float t = Mathf.Clamp01(lenSoFar/zLength);
            t = t*t*t;
            c.a = 1-t;
            
            vertices[vertNdx  ] = toPos-left * width;
            uvs[vertNdx  ] = new Vector2(0,toV);
            colors[vertNdx  ] = c;
            vertNdx++;
            
            vertices[vertNdx  ] = toPos+left * width;
            uvs[vertNdx  ] = new Vector2(1,toV); // V
            colors[vertNdx  ] = c;
            vertNdx++;

            vertices[vertNdx  ] = toPos-up * width;
            uvs[vertNdx  ] = new Vector2(0,toV);
            colors[vertNdx  ] = c;
            vertNdx++;
            
            vertices[vertNdx  ] = toPos+up * width;
            uvs[vertNdx  ] = new Vector2(1,toV); // V
            colors[vertNdx  ] = c;
            vertNdx++;
            

            float d = dir.magnitude;
            // V grows with world distance, so the texture repeats along the trail instead of
            // stretching.
            toV += dir.magnitude; // V
            lenSoFar += d;
            fromPos = toPos;

            // Each section joins the previous point's side pair (0,1) to the next point's (4,5),
            // and its vertical pair (2,3) to (6,7).
            int triVertNdx = vertNdx-2*4;

            triangles[triNdx++] = triVertNdx;
            triangles[triNdx++] = triVertNdx+1;
            triangles[triNdx++] = triVertNdx+2+2;
            triangles[triNdx++] = triVertNdx+1;
            triangles[triNdx++] = triVertNdx+3+2;
            triangles[triNdx++] = triVertNdx+2+2;

            triangles[triNdx++] = triVertNdx+2;
            triangles[triNdx++] = triVertNdx+1+2;
            triangles[triNdx++] = triVertNdx+2+2+2;
            triangles[triNdx++] = triVertNdx+1+2;
            triangles[triNdx++] = triVertNdx+3+2+2;
            triangles[triNdx++] = triVertNdx+2+2+2;
        }
        
        // Clearing first keeps the old triangle list from indexing past a resized vertex array.
        m_Mesh.Clear();

		m_Mesh.vertices = vertices;
		m_Mesh.uv = uvs;
		m_Mesh.colors = colors;
		m_Mesh.triangles = triangles;		
    }
}
