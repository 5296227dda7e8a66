// Stand-in for SQLite4Unity3d, which is sqlite-net under another namespace: it hands on to the
// sqlite-net-pcl package.
global using SQLite;

namespace SQLite4Unity3d
{
}
