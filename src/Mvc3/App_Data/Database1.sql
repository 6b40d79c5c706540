CREATE TABLE Users (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar, Password nvarchar, Email nvarchar, phoneNo nvarchar, gender nvarchar, dob nvarchar, education nvarchar, dp nvarchar);
CREATE TABLE Posts (Id INTEGER PRIMARY KEY AUTOINCREMENT, uid int NOT NULL, text nvarchar, noOfLikes int, noOfComments int);
CREATE TABLE Comments (Id INTEGER PRIMARY KEY AUTOINCREMENT, pid int NOT NULL, commentText nvarchar, userName nvarchar, count int);
CREATE TABLE Likes (Id INTEGER PRIMARY KEY AUTOINCREMENT, pid int NOT NULL, userName nvarchar, count int);
