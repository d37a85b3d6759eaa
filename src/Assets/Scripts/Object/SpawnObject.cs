using System.Collections.Generic;
using UnityEngine;

public struct ObjectState //지역별 오브젝트 정보를 갖고 있는 구조체
{
    public string name { get; set; } //이름
    public Sprite image { get; set; } //이미지
    public Sprite image2 { get; set; } //이미지2 (대형 오브젝트 사용)
    public int hp { get; set; } // 체력
    public string type { get; set; } // 캐야하는 도구 역할 (도끼,곡괭이)

    public string size { get; set; } // 크기
    public string drop { get; set; } // 드랍하는 아이템
    public int dropCount { get; set; } // 드랍하는 아이템 개수
}

public class SpawnObject : MonoBehaviour
{
    [SerializeField] // 스폰시킬 오브젝트 프리팹
    private GameObject _prefab;

    [SerializeField] // 스폰 위치 
    private int _xMin, _xMax, _yMin, _yMax;

    [SerializeField] //한맵에서 스폰 곡괭이 오브젝트 제어
    private int pickCntMax;
    [SerializeField] //한맵에서 스폰 도끼 오브젝트 제어
    private int axeCntMax;
    [SerializeField] //한맵(지역)의 스폰 총 수
    private int allCntMax;
    
    [SerializeField] // 몬스터 스폰 제한
    private int monsterCntMax;
    
    // 현재 스폰 수량 종류별
    public int pickCnt, axeCnt, allCnt, monsterCnt;

    public int monsterCntMaxLV;
    // 날짜를 곱하기 전의 몬스터 스폰 제한
    private int monsterCntMaxBase;
    // 스폰시킬 몬스터 프리팹 목록
    [SerializeField]
    private GameObject[] monster;
    
    // 스폰 데이터가 저장된 파일이름
    [SerializeField]
    private string AreaName;
    
    // 스폰위치 저장변수
    private Vector2 pos;

    //해당 맵의 오브젝트 목록
    private List<ObjectState> _object = new List<ObjectState>();
    
    
    private void Awake()
    {
        // Keep the inspector limit before Update starts scaling monsterCntMax by day.
        monsterCntMaxBase = monsterCntMax;
        // 파싱
        string[] line = Resources.Load<TextAsset>("3.ObjectData/"+AreaName).text.Split('\n');
        // Row 0 is a header and blank lines are skipped. Columns are name, sprite, hp, type, size,
        // drop, dropCount, and at least seven are required.
        for (int i = 1; i < line.Length; i++)
        {
            if (line[i]=="")
            {
                continue;
            }

            string[] parts = line[i].Split(',');

            ObjectState temp;
            temp = new ObjectState();
            
            temp.size = parts[4];
            // 파싱해서 얻은 정보를 구조체의 객체화하면서 이미지 저장.
            if (temp.size=="Big")
            {
                temp.image2 = Resources.Load<Sprite>("2.ObjectImage/"+parts[1]+"_DOWN");
                temp.image = Resources.Load<Sprite>("2.ObjectImage/"+parts[1]+"_UP");
            }
            else
            {
                temp.image = Resources.Load<Sprite>("2.ObjectImage/"+parts[1]);
            }
            
            temp.name = parts[0];
            temp.hp = int.Parse(parts[2]);
            temp.type = parts[3];
            temp.drop= parts[5];
            temp.dropCount = int.Parse(parts[6]);
            // 리스트에 저장.
            _object.Add(temp);
        }
        
        // 각각 종류마다 스폰 설정 값보다 낮으면 스폰
        do
        {
            // Needs at least one parsed row, or indexing _object throws.
            int random = Random.Range(0, _object.Count);
            Spawn(random);
           
        } while (pickCnt < pickCntMax || axeCnt < axeCntMax || 
                 allCnt < allCntMax );
       
    } // awake

    private void Update()
    {
        
        
        // 몹제외한 오브젝트 스폰
       int random = Random.Range(0, _object.Count);
       
       // 몬스터 스폰 제한이 레벨 기준보다 낮으면
       // gamemanager 날짜에 따른 곱으로 스폰 몽스터 수 증가
       if (monsterCntMax < monsterCntMaxLV)
       {
        // Base 3 on day 4 gives 12. Once it reaches monsterCntMaxLV it stops changing, even if
        // that overshoots.
        monsterCntMax = monsterCntMaxBase * Gamemanager.instance._day;
       }
       Spawn(random);
       // 몬스터 종류중 하나 스폰
       MonseterSpawn(Random.Range(0,monster.Length));
       
    } //update

    void Spawn(int random)
    {
        // 맵안에 곡괭이, 도끼, 무기 오브젝트 스폰개수 초과시 스폰 방지
        if (_object[random].type == "pick" && pickCnt >= pickCntMax )
        {
            return;
        }
        else if (_object[random].type == "pick")
        {
            // Counted before the overlap check and undone below if the spot is taken.
            pickCnt++;
        }
        if (_object[random].type == "axe" && axeCnt >= axeCntMax)
        {
            return;
        }
        else if (_object[random].type == "axe")
        {
            axeCnt++;
        }
        if (_object[random].type=="weapon" && allCnt>=allCntMax)
        {
            return;
        }
        else if (_object[random].type=="weapon")
        {
            allCnt++;
        }
            
        // 랜덤한 스포너 위치중 하나
        int y = Random.Range(_xMin, _xMax+1);
        int x = Random.Range(_yMin, _yMax+1);
        pos = new Vector2(y, x);
        
        // 오브젝트 끼리 겹치지 않는 맵 조건 추가 (오브젝트 끼리 겹치지 않게 보정)
        int layerMask = (1 << LayerMask.NameToLayer("Object"));
        // With zero direction and distance this is an overlap test for a 2.5 by 2.5 box on the
        // Object layer.
        RaycastHit2D hit = Physics2D.BoxCast(pos,new Vector2(2.5f,2.5f) , 0f, new Vector2(0f, 0f), 0f, layerMask);
        if (hit.transform == null)
        {
            GameObject temp = Instantiate(_prefab);
            temp.transform.position = pos;
            temp.transform.parent = this.gameObject.transform;
            ObjectSet script = temp.GetComponent<ObjectSet>();
            script._object = _object[random];
            script.script = this;
            
        }
        // 겹쳐서 스폰하지 못했으면 세었던 수를 되돌림
        else if (_object[random].type == "pick")
        {
            pickCnt--;
        }
        else if (_object[random].type == "axe")
        {
            axeCnt--;
        }
        else if (_object[random].type == "weapon")
        {
            allCnt--;
        }



    }

    // 몬스터 스폰
    void MonseterSpawn(int random)
    {
        // 몬스터 스폰 수치가 될시 스폰하지 않는다.
        if (monsterCnt >= monsterCntMax)
        {
            return;
        }
           
        // 랜덤한 스포너 위치중 하나
        int y = Random.Range(_xMin, _xMax + 1);
        int x = Random.Range(_yMin, _yMax + 1);
        pos = new Vector2(y, x);
        
        // 오브젝트 끼리 겹치지 않는 조건 추가
        int layerMask = (1 << LayerMask.NameToLayer("Object"));
        RaycastHit2D hit = Physics2D.BoxCast(pos, new Vector2(2.5f, 2.5f), 0f, new Vector2(0f, 0f), 0f, layerMask);
        if (hit.transform == null)
        {
            // Monsters are counted only when actually placed.
            monsterCnt++;
            GameObject temp = Instantiate(monster[random]);
            temp.transform.position = pos;
            temp.transform.parent = this.gameObject.transform;
            EnemyAI script = temp.GetComponent<EnemyAI>();
            script.script = this;
        }

 } // monsterspawn
} // spawnobject
