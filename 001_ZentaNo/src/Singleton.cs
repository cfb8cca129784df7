/*
 * Holds one shared counter in a single static instance; TimeName loads it from a file and
 * increments it for serial numbers.
 */
namespace ZentaNo {
class Singleton {
    // 以下、標準的なプライベートコンストラクタと、
    // プライベート変数。
    private Singleton() {}

    // 変数
    private static Singleton instance = new Singleton() ;

    // template変数
    private int i ;

    //------------------------------------------

    public static Singleton get_instance() {
        // staticで定義されている以上、数は絶対に1つ。
        return instance ;
    }

    //------------------------------------------
    // 関数style-template

    public int increment()
    {
        // Returns the new value, e.g. 4 becomes 5 and 5 is returned.
        return i = i + 1 ;
    }

    public void setTo(int data)
    {
        i = data ;
    }
}
}
