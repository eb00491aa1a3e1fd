-- 客户端替身：此脚本生成客户端的SQLite数据库 db/client.db（替身，非真实客户端的数据）。
-- 表名与 db/config/SqlLiteDB.xml 一致，列名与 UC_ConfigItems 一致。
CREATE TABLE user (pid INTEGER PRIMARY KEY, name TEXT, platform_pid TEXT);
CREATE TABLE book (pid INTEGER PRIMARY KEY, platform_book_pid TEXT, isbn TEXT, name TEXT, title TEXT, publicsher TEXT);
CREATE TABLE reference (user_id INTEGER, book_id TEXT);
CREATE TABLE document_ref (pid INTEGER PRIMARY KEY, path TEXT, res_id INTEGER, book_id TEXT);
CREATE TABLE resource (pid INTEGER PRIMARY KEY, user_id INTEGER, url TEXT, platform_res_pid TEXT);

INSERT INTO user VALUES (1, '张老师', 'P1001');
INSERT INTO user VALUES (2, '李老师', 'P1002');

INSERT INTO book VALUES (11, 'B2001', '9787107000011', '语文一年级上册', '语文 一年级 上册', '人民教育出版社');
INSERT INTO book VALUES (12, 'B2002', '9787107000028', '数学一年级上册', '数学 一年级 上册', '人民教育出版社');
INSERT INTO book VALUES (13, 'B3001', '9787107000035', '英语三年级上册', '英语 三年级 上册', '外语教学与研究出版社');

INSERT INTO reference VALUES (1, 'B2001');
INSERT INTO reference VALUES (1, 'B2002');
INSERT INTO reference VALUES (2, 'B3001');

INSERT INTO resource VALUES (101, 1, 'resources/B2001/第一课 课件.txt', 'R5001');
INSERT INTO resource VALUES (102, 1, 'resources/B2001/audio/lesson1.txt', 'R5002');
INSERT INTO resource VALUES (103, 1, 'resources/B2001/contents.txt', 'R5003');

INSERT INTO document_ref VALUES (1, '第一单元/第一课', 101, 'B2001');
INSERT INTO document_ref VALUES (2, '第一单元/第一课/朗读', 102, 'B2001');
INSERT INTO document_ref VALUES (3, '目录', 103, 'B2001');
